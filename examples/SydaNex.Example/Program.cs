using System;
using SydaNex;
using SydaNex.Stubs;

// Creates an agent, hands its settings to the SSL VPN service, copies it and disposes both, printing
// each status code and what the service then holds.
class Program
{
    static void Show(string step)
    {
        Console.WriteLine("{0}; service: routing {1}, log level {2}, sessions {3}",
            step, SslvpnService.ExclusiveRouting, SslvpnService.LogLevel, SslvpnService.Sessions);
    }

    static void Main()
    {
        using (var agent = new VPNAgent())
        {
            Show("SetSslvpnLogLevel(2) before Initialize = " + agent.SetSslvpnLogLevel(2));
            Show("Initialize() = " + agent.Initialize());
            Show("SetSslvpnExclusiveRouting(1) = " + agent.SetSslvpnExclusiveRouting(1));
            Show("SetSslvpnLogLevel(3) = " + agent.SetSslvpnLogLevel(3));
            using (var copy = new VPNAgent(agent))
            {
                Show("copy: SetSslvpnLogLevel(4) = " + copy.SetSslvpnLogLevel(4));
            }
            Show("copy disposed");
        }
        Show("agent disposed");
    }
}
