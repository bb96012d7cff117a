/*
 * Tests that VPNAgent passes its settings to the static SslvpnService stub and that the stub
 * counts open sessions. It also checks that an agent without a session is refused. The stub's
 * values are static and shared between tests, so each test reads its baseline rather than assuming
 * one.
 */
using SydaNex;
using SydaNex.Stubs;
using Xunit;

namespace Security.Tests
{
    public class SydaNexTests
    {
        [Fact]
        public void Agent_HandsItsSettingsToTheService()
        {
            // Sessions may already be non-zero from other tests, so only the change is checked.
            int sessions = SslvpnService.Sessions;
            using (var agent = new VPNAgent())
            {
                Assert.Equal(0, agent.Initialize());
                Assert.Equal(0, agent.SetSslvpnExclusiveRouting(1));
                Assert.Equal(0, agent.SetSslvpnLogLevel(7));
                Assert.Equal(1u, SslvpnService.ExclusiveRouting);
                Assert.Equal(7, SslvpnService.LogLevel);
                Assert.Equal(sessions + 1, SslvpnService.Sessions);
            }
            // Disposing the agent gives its session back, which restores the count.
            Assert.Equal(sessions, SslvpnService.Sessions);
        }

        [Fact]
        public void AgentWithoutSession_IsRefused()
        {
            using (var agent = new VPNAgent())
            {
                int level = SslvpnService.LogLevel;
                // Asking for level + 1 ensures that an accepted call would have changed the value.
                Assert.Equal(SslvpnService.Refused, agent.SetSslvpnLogLevel(level + 1));
                Assert.Equal(SslvpnService.Refused, agent.SetSslvpnExclusiveRouting(0));
                Assert.Equal(level, SslvpnService.LogLevel);
            }
        }

        [Fact]
        public void CopyAndAssign_TakeTheOthersSession()
        {
            using (var initialized = new VPNAgent())
            using (var blank = new VPNAgent())
            {
                initialized.Initialize();
                using (var copy = new VPNAgent(initialized))
                {
                    Assert.Equal(0, copy.SetSslvpnLogLevel(2));
                }
                // The original still works after its copy is disposed.
                Assert.Equal(0, initialized.SetSslvpnLogLevel(3));

                var target = new VPNAgent();
                Assert.Same(target, target.op_Assign(initialized));
                Assert.Equal(0, target.SetSslvpnLogLevel(4));
                // Assigning from an agent that has no session leaves the target refused.
                target.op_Assign(blank);
                Assert.Equal(SslvpnService.Refused, target.SetSslvpnLogLevel(5));
                target.Dispose();
                // The refused 5 changed nothing, so the last accepted level, 4, remains.
                Assert.Equal(4, SslvpnService.LogLevel);
            }
        }
    }
}
