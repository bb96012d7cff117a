/*
 * Connects a COM connection point to .NET delegates for the statuschange event. The constructor
 * keeps the connection point container. The first add_statuschange finds the connection point, and
 * each add registers a new sink helper with Advise. remove_statuschange unadvises the first helper
 * whose delegate equals the handler, and releases the connection point when the last helper goes,
 * so a later add starts again from Init. Both methods lock on the instance.
 */
namespace DorlaRen
{
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using ComTypes = System.Runtime.InteropServices.ComTypes;
    
    
    /// <summary>
    ///The _IfortisslvpnEvents_EventProvider class.
    ///</summary>
    internal sealed partial class _IfortisslvpnEvents_EventProvider : _IfortisslvpnEvents_Event, System.IDisposable
    {
        
        private ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        
        /// <summary>
        /// One sink helper per added handler; null before the first add and again after the last
        /// one is removed.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        
        /// <summary>
        /// Null means Init must run before the next Advise.
        /// </summary>
        private ComTypes.IConnectionPoint m_ConnectionPoint;
        
        private void Init()
        {
            Guid tempGuid = typeof(_IfortisslvpnEvents).GUID;
            // Looks the connection point up by the GUID of the _IfortisslvpnEvents interface.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref tempGuid, out this.m_ConnectionPoint);
            this.m_aEventSinkHelpers = new ArrayList();
        }

        public void add_statuschange(_IfortisslvpnEvents_statuschangeEventHandler eventHandler)
        {
            bool lockTaken = false;
            try
            {
                // Passing lockTaken by ref lets the finally block call Exit only when the lock was
                // really acquired.
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _IfortisslvpnEvents_SinkHelper eventSinkHelper = new _IfortisslvpnEvents_SinkHelper();
                // Advise writes the cookie into the helper, and remove_statuschange later needs it
                // for Unadvise.
                m_ConnectionPoint.Advise(eventSinkHelper, out eventSinkHelper.m_dwCookie);
                eventSinkHelper.m_statuschangeDelegate = eventHandler;
                m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        public void remove_statuschange(_IfortisslvpnEvents_statuschangeEventHandler eventHandler)
        {
            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if (m_aEventSinkHelpers != null)
                {
                    // The count is read before RemoveAt, so it still includes the helper being
                    // removed.
                    int helperCount = m_aEventSinkHelpers.Count;
                    int index;
                    for (index = 0; index < helperCount; index++)
                    {
                        _IfortisslvpnEvents_SinkHelper eventSinkHelper = (_IfortisslvpnEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                        // Delegate Equals matches the same method on the same target; the break
                        // means only the first matching helper is removed.
                        if (eventSinkHelper.m_statuschangeDelegate != null
                                    && eventSinkHelper.m_statuschangeDelegate.Equals(eventHandler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            // With two handlers added, helperCount is 2 and the connection point
                            // stays; removing the second sees 1 and releases it.
                            if (helperCount <= 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        public _IfortisslvpnEvents_EventProvider(object container)
        {
            // The cast throws InvalidCastException if the container does not implement
            // IConnectionPointContainer.
            this.m_ConnectionPointContainer = (ComTypes.IConnectionPointContainer)container;
        }
        public void Dispose()
        {
            // Runs Finalize directly; SuppressFinalize then keeps the garbage collector from
            // finalizing this object again.
            Finalize();
            System.GC.SuppressFinalize(this);
        }
    }
}
