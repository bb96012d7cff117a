using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace SydaNex
{
	public partial class VPNAgent : IDisposable
	{
		private unsafe void* mClass;

		public unsafe VPNAgent()
		{
			CSslvpnAgent* ptr = (CSslvpnAgent*)Module1.@new(9476u);
			bool flag = false;
			CSslvpnAgent* value;
			try
			{
				if (ptr != null)
				{
					value = Module1.eg(ptr);
					flag = true;
				}
				else
				{
					// A null allocation leaves mClass null, and every later call passes that null
					// pointer on.
					value = null;
					flag = true;
				}
			}
			finally
			{
				// flag stays false only if the call on the new block throws; the block is then
				// freed before the exception propagates, so it cannot leak.
				if (!flag)
				{
					Module1.delete(ptr);
				}
			}
			mClass = value;
		}

		public unsafe VPNAgent(VPNAgent other)
		{
			CSslvpnAgent* ptr = (CSslvpnAgent*)Module1.@new(9476u);
			bool flag = false;
			CSslvpnAgent* value;
			try
			{
				if (ptr != null)
				{
					value = Module1.eg(ptr, (CSslvpnAgent*)other.mClass);
					flag = true;
				}
				else
				{
					value = null;
					flag = true;
				}
			}
			finally
			{
				if (!flag)
				{
					Module1.delete(ptr);
				}
			}
			mClass = value;
		}

		[SpecialName]
		public unsafe VPNAgent op_Assign(VPNAgent other)
		{
			Module1.ef((CSslvpnAgent*)mClass, (CSslvpnAgent*)other.mClass);
			// Returning this lets assignments be chained.
			return this;
		}

		public unsafe int Initialize()
		{
			return Module1.ea((CSslvpnAgent*)mClass);
		}

		public unsafe int SetSslvpnExclusiveRouting(uint routing)
		{
			return Module1.dy((CSslvpnAgent*)mClass, routing);
		}

		public unsafe int SetSslvpnLogLevel(int level)
		{
			return Module1.dx((CSslvpnAgent*)mClass, level);
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Cleanup runs only when disposing is true; a call with false does nothing.
			if (disposing)
			{
				eh();
			}
		}

		public void Dispose()
		{
			Dispose(disposing: true);
			GC.SuppressFinalize(this);
		}
	}
}
