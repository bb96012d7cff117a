#pragma warning disable 1591

namespace DorlaRen
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The coclass interface: a caller creates the component through it and reaches both its methods
    /// and its statuschange event.
    /// </summary>
    [ComImport, Guid("55DACC13-B2A1-4BDC-B069-5F1EDDAEA211"), CoClass(typeof(fortisslvpnClass))]
    public interface fortisslvpn : Ifortisslvpn, _IfortisslvpnEvents_Event
    {
    }

    /// <summary>
    /// The managed face of the _IfortisslvpnEvents source interface; the runtime hands its
    /// subscriptions to an _IfortisslvpnEvents_EventProvider.
    /// </summary>
    [ComEventInterface(typeof(_IfortisslvpnEvents), typeof(_IfortisslvpnEvents_EventProvider)), TypeLibType((short) 0x10), ComVisible(false)]
    public interface _IfortisslvpnEvents_Event
    {
        event _IfortisslvpnEvents_statuschangeEventHandler statuschange;
    }

    public partial class fortisslvpnClass
    {
        public virtual extern event _IfortisslvpnEvents_statuschangeEventHandler statuschange;
    }
}
