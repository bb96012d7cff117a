/*
 * Routes subscriptions to the statuschange event, made through _IfortisslvpnEvents_Event, to the
 * provider's add_statuschange and remove_statuschange. Finalize tears down every sink's connection
 * under a lock on the provider itself.
 */
#pragma warning disable 0465

namespace DorlaRen
{
    using System;
    using System.Runtime.InteropServices;

    internal sealed partial class _IfortisslvpnEvents_EventProvider
    {
        /// <summary>
        /// The event is implemented explicitly, so it is reachable only through the interface,
        /// which is how the runtime hands subscriptions to the provider.
        /// </summary>
        event _IfortisslvpnEvents_statuschangeEventHandler _IfortisslvpnEvents_Event.statuschange
        {
            add
            {
                this.add_statuschange(value);
            }
            remove
            {
                this.remove_statuschange(value);
            }
        }

        /// <summary>
        /// Unadvises every sink and releases the connection point; failures are ignored, as the
        /// component may already be gone.
        /// </summary>
        public void Finalize()
        {
            bool lockTaken = false;
            try
            {
                // The ref flag records whether the lock was really taken, so the finally block
                // exits the monitor only in that case.
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if (this.m_ConnectionPoint != null)
                {
                    foreach (_IfortisslvpnEvents_SinkHelper eventSinkHelper in this.m_aEventSinkHelpers)
                    {
                        // Each sink helper holds the cookie its connection was advised under.
                        this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
    }
}
