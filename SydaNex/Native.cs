using System;
using System.Runtime.InteropServices;
using SydaNex.Stubs;

namespace SydaNex
{
	/// <summary>
	/// The native agent block. The session the service gave on Initialize is its first field; 0 means
	/// none.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 9476)]
	internal struct CSslvpnAgent
	{
		public int session;
	}

	/// <summary>
	/// The assembly's own native half: the agent blocks live in native memory and talk to the SSL VPN
	/// service.
	/// </summary>
	internal static unsafe class Native
	{
		public static void* @new(int size)
		{
			return (void*)Marshal.AllocHGlobal(size);
		}

		public static void delete(void* ptr)
		{
			Marshal.FreeHGlobal((IntPtr)ptr);
		}

		public static CSslvpnAgent* ConstructAgent(CSslvpnAgent* agent)
		{
			*agent = default(CSslvpnAgent);
			return agent;
		}

		public static CSslvpnAgent* ConstructAgent(CSslvpnAgent* agent, CSslvpnAgent* other)
		{
			return AssignAgent(ConstructAgent(agent), other);
		}

		/// <summary>
		/// Copies the block; a copy of an agent that has a session opens a session of its own.
		/// </summary>
		public static CSslvpnAgent* AssignAgent(CSslvpnAgent* agent, CSslvpnAgent* other)
		{
			if (agent != other)
			{
				DestroyAgent(agent);
				*agent = *other;
				if (other->session != 0)
				{
					agent->session = SslvpnService.Open();
				}
			}
			return agent;
		}

		public static int Initialize(CSslvpnAgent* agent)
		{
			if (agent->session == 0)
			{
				agent->session = SslvpnService.Open();
			}
			return 0;
		}

		public static int SetSslvpnExclusiveRouting(CSslvpnAgent* agent, uint routing)
		{
			return SslvpnService.SetExclusiveRouting(agent->session, routing);
		}

		public static int SetSslvpnLogLevel(CSslvpnAgent* agent, int level)
		{
			return SslvpnService.SetLogLevel(agent->session, level);
		}

		public static void DestroyAgent(CSslvpnAgent* agent)
		{
			if (agent->session != 0)
			{
				SslvpnService.Close(agent->session);
				agent->session = 0;
			}
		}
	}
}
