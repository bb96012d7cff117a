/*
 * Checks that statuschange handlers added through the fortisslvpn interface reach the component's
 * advised sinks, and that removing one handler detaches only that delegate.
 */
using System.Collections.Generic;
using DorlaRen;
using DorlaRen.Stubs;
using Xunit;

namespace Security.Tests
{
    public class DorlaRenTests
    {
        [Fact]
        public void StatusChanges_ReachTheSubscriberThroughTheConnectionPoint()
        {
            var component = new FortisslvpnComponent();
            fortisslvpn vpn = component;
            var seen = new List<SslvpnStatus>();
            vpn.statuschange += () => seen.Add(component.status);
            vpn.install();
            vpn.connect();
            // getstatus raises the event without changing the status, so connected is seen twice.
            vpn.getstatus();
            vpn.disconnect();
            vpn.logoff();
            vpn.uninstall();
            Assert.Equal("disconnected connected connected disconnected loggedoff uninstalled", string.Join(" ", seen));
        }

        [Fact]
        public void Provider_CallsEachHandlerUntilItIsRemoved()
        {
            fortisslvpn vpn = new FortisslvpnComponent();
            int first = 0, second = 0;
            _IfortisslvpnEvents_statuschangeEventHandler one = () => first++;
            _IfortisslvpnEvents_statuschangeEventHandler two = () => second++;
            vpn.statuschange += one;
            vpn.statuschange += two;
            vpn.getstatus();
            Assert.Equal(1, first);
            Assert.Equal(1, second);

            // A lambda that was never added matches no handler, so both stay subscribed until one
            // is removed.
            vpn.statuschange -= () => { };
            vpn.statuschange -= one;
            vpn.getstatus();
            Assert.Equal(1, first);
            // Only two runs, having been called once on each getstatus.
            Assert.Equal(2, second);
        }
    }
}
