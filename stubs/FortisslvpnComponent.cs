// Stand-in for the fortisslvpn COM component: a host program, not rebuilt, as no COM runs here. It
// keeps the component's status, refuses with a COMException a call that makes no sense in that status,
// and calls statuschange on every sink advised at its connection point when the status changes and on
// getstatus. Subscriptions go, as the runtime sends them for a COM object, to the event provider named
// by the ComEventInterface attribute of _IfortisslvpnEvents_Event.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using ComTypes = System.Runtime.InteropServices.ComTypes;

namespace DorlaRen.Stubs
{
    public enum SslvpnStatus
    {
        uninstalled,
        disconnected,
        connected,
        loggedoff
    }

    public class FortisslvpnComponent : fortisslvpn, ComTypes.IConnectionPointContainer, ComTypes.IConnectionPoint
    {
        private const int E_UNEXPECTED = unchecked((int)0x8000FFFF);
        private const int CONNECT_E_NOCONNECTION = unchecked((int)0x80040200);

        private readonly Dictionary<int, _IfortisslvpnEvents> sinks = new Dictionary<int, _IfortisslvpnEvents>();
        private int lastCookie;
        private readonly _IfortisslvpnEvents_Event provider;

        public SslvpnStatus status { get; private set; }

        public FortisslvpnComponent()
        {
            var events = (ComEventInterfaceAttribute)Attribute.GetCustomAttribute(typeof(_IfortisslvpnEvents_Event), typeof(ComEventInterfaceAttribute));
            provider = (_IfortisslvpnEvents_Event)Activator.CreateInstance(events.EventProvider,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { this }, null);
        }

        public event _IfortisslvpnEvents_statuschangeEventHandler statuschange
        {
            add { provider.statuschange += value; }
            remove { provider.statuschange -= value; }
        }

        public void install()
        {
            Change("install", SslvpnStatus.disconnected, SslvpnStatus.uninstalled);
        }

        public void uninstall()
        {
            Change("uninstall", SslvpnStatus.uninstalled, SslvpnStatus.disconnected, SslvpnStatus.loggedoff);
        }

        public void connect()
        {
            Change("connect", SslvpnStatus.connected, SslvpnStatus.disconnected, SslvpnStatus.loggedoff);
        }

        public void disconnect()
        {
            Change("disconnect", SslvpnStatus.disconnected, SslvpnStatus.connected);
        }

        public void logoff()
        {
            Change("logoff", SslvpnStatus.loggedoff, SslvpnStatus.disconnected, SslvpnStatus.connected);
        }

        public void getstatus()
        {
            Raise();
        }

        private void Change(string call, SslvpnStatus to, params SslvpnStatus[] from)
        {
            if (Array.IndexOf(from, status) < 0)
            {
                throw new COMException(call + " is refused while the component is " + status, E_UNEXPECTED);
            }
            status = to;
            Raise();
        }

        private void Raise()
        {
            foreach (var sink in new List<_IfortisslvpnEvents>(sinks.Values))
            {
                sink.statuschange();
            }
        }

        // The component has one connection point, the one for _IfortisslvpnEvents.
        public void FindConnectionPoint(ref Guid riid, out ComTypes.IConnectionPoint ppCP)
        {
            ppCP = this;
        }

        public void EnumConnectionPoints(out ComTypes.IEnumConnectionPoints ppEnum)
        {
            throw new NotSupportedException();
        }

        public void GetConnectionInterface(out Guid pIID)
        {
            pIID = typeof(_IfortisslvpnEvents).GUID;
        }

        public void GetConnectionPointContainer(out ComTypes.IConnectionPointContainer ppCPC)
        {
            ppCPC = this;
        }

        public void Advise(object pUnkSink, out int pdwCookie)
        {
            pdwCookie = ++lastCookie;
            sinks.Add(pdwCookie, (_IfortisslvpnEvents)pUnkSink);
        }

        public void Unadvise(int dwCookie)
        {
            if (!sinks.Remove(dwCookie))
            {
                throw new COMException("No such connection", CONNECT_E_NOCONNECTION);
            }
        }

        public void EnumConnections(out ComTypes.IEnumConnections ppEnum)
        {
            throw new NotSupportedException();
        }
    }
}
