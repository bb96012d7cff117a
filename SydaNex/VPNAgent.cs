/*
 * Wraps a natively allocated agent behind a managed IDisposable handle. The constructors allocate
 * and construct the native block and keep its pointer in mClass. Each method forwards that pointer
 * to a matching Native call and returns the int result, and Dispose passes it to ReleaseAgent.
 */
using System;
using System.Runtime.CompilerServices;

namespace SydaNex
{
	public partial class VPNAgent : IDisposable
	{
		/// <summary>
		/// Every member casts this raw pointer back to CSslvpnAgent* before calling into Native.
		/// </summary>
		private unsafe void* mClass;

		public unsafe VPNAgent()
		{
			CSslvpnAgent* ptr = (CSslvpnAgent*)Native.@new(sizeof(CSslvpnAgent));
			bool constructed = false;
			CSslvpnAgent* value;
			try
			{
				if (ptr != null)
				{
					value = Native.ConstructAgent(ptr);
					constructed = true;
				}
				else
				{
					// If the allocation returns null, no construction is tried and mClass stays
					// null, so later calls pass that null to Native.
					value = null;
					constructed = true;
				}
			}
			finally
			{
				// constructed stays false only if the call on the new block throws; the block is then
				// freed before the exception propagates, so it cannot leak.
				if (!constructed)
				{
					Native.delete(ptr);
				}
			}
			mClass = value;
		}

		public unsafe VPNAgent(VPNAgent other)
		{
			CSslvpnAgent* ptr = (CSslvpnAgent*)Native.@new(sizeof(CSslvpnAgent));
			bool constructed = false;
			CSslvpnAgent* value;
			try
			{
				if (ptr != null)
				{
					// The new block is built from other's native agent, so other must be non-null
					// or reading other.mClass throws.
					value = Native.ConstructAgent(ptr, (CSslvpnAgent*)other.mClass);
					constructed = true;
				}
				else
				{
					value = null;
					constructed = true;
				}
			}
			finally
			{
				if (!constructed)
				{
					Native.delete(ptr);
				}
			}
			mClass = value;
		}

		[SpecialName]
		public unsafe VPNAgent op_Assign(VPNAgent other)
		{
			// The native assignment copies other's state into this existing block, and returning
			// this allows chained calls.
			Native.AssignAgent((CSslvpnAgent*)mClass, (CSslvpnAgent*)other.mClass);
			return this;
		}

		public unsafe int Initialize()
		{
			return Native.Initialize((CSslvpnAgent*)mClass);
		}

		public unsafe int SetSslvpnExclusiveRouting(uint routing)
		{
			return Native.SetSslvpnExclusiveRouting((CSslvpnAgent*)mClass, routing);
		}

		public unsafe int SetSslvpnLogLevel(int level)
		{
			return Native.SetSslvpnLogLevel((CSslvpnAgent*)mClass, level);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				// ReleaseAgent is reached only through the explicit Dispose() path, where
				// disposing is true.
				ReleaseAgent();
			}
		}

		public void Dispose()
		{
			Dispose(disposing: true);
			GC.SuppressFinalize(this);
		}
	}
}
