/*
 * Declares the COM interop surface for a COM class with six parameterless commands and one
 * status-change event. Calls on fortisslvpnClass go to the COM object, and _IfortisslvpnEvents
 * names the event source. _IfortisslvpnEvents_SinkHelper takes the incoming statuschange callback
 * and passes it to a stored delegate.
 */
#pragma warning disable 1591

namespace DorlaRen
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("55DACC13-B2A1-4BDC-B069-5F1EDDAEA211"), TypeLibType((short) 0x1040)]
    public interface Ifortisslvpn
    {
        /// <summary>
        /// These dispatch IDs must match the ones the COM class publishes, and fortisslvpnClass
        /// repeats the same numbers.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(7)]
        void install();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(8)]
        void uninstall();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(9)]
        void connect();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(10)]
        void disconnect();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(11)]
        void getstatus();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(14)]
        void logoff();
    }

    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _IfortisslvpnEvents_SinkHelper : _IfortisslvpnEvents
    {
        /// <summary>
        /// statuschange invokes this delegate, and a null value means the event is dropped.
        /// </summary>
        public _IfortisslvpnEvents_statuschangeEventHandler m_statuschangeDelegate;
        /// <summary>
        /// The constructor sets this to 0, and nothing in this code changes it.
        /// </summary>
        public int m_dwCookie;

        public void statuschange()
        {
            // Without this check, a callback that arrives with no handler attached would throw
            // NullReferenceException into the COM caller.
            if (this.m_statuschangeDelegate != null)
            {
                this.m_statuschangeDelegate();
            }
        }

        /// <summary>
        /// Being internal, only code in this assembly can create a sink.
        /// </summary>
        internal _IfortisslvpnEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_statuschangeDelegate = null;
        }
    }

    /// <summary>
    /// The interface is dispatch-only, so the source raises the event through IDispatch using
    /// DispId 1.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("8BB244C2-608A-4B48-89EC-2F010AF79556"), TypeLibType((short) 0x1000)]
    public interface _IfortisslvpnEvents
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        void statuschange();
    }

    /// <summary>
    /// ComVisible(false) keeps this delegate type out of what COM sees.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IfortisslvpnEvents_statuschangeEventHandler();

    [ComImport,
     ClassInterface(ClassInterfaceType.None),
     TypeLibType(TypeLibTypeFlags.FCanCreate),
     Guid("B0882EB7-81A5-4A11-8D45-71888F973933"),
     ComSourceInterfaces("DorlaRen._IfortisslvpnEvents\0\0")]
    public partial class fortisslvpnClass : Ifortisslvpn, fortisslvpn, _IfortisslvpnEvents_Event
    {
        /// <summary>
        /// These extern methods have no body, and the runtime forwards each call to the underlying
        /// COM object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(7)]
        public virtual extern void install();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(8)]
        public virtual extern void uninstall();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(9)]
        public virtual extern void connect();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(10)]
        public virtual extern void disconnect();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(11)]
        public virtual extern void getstatus();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(14)]
        public virtual extern void logoff();
    }
}
