// Stand-in for the SSL VPN service that the native agent talks to: a host program, not rebuilt. It
// keeps the agents' sessions and the settings they hand to it, in this process, and answers 0 when it
// takes a setting and a non-zero status when it refuses one.
using System.Collections.Generic;

namespace SydaNex.Stubs
{
	public static class SslvpnService
	{
		/// <summary>The status of a refused call, as for an agent that has no session.</summary>
		public const int Refused = 5;

		private static readonly HashSet<int> sessions = new HashSet<int>();
		private static int lastSession;

		public static uint ExclusiveRouting { get; private set; }
		public static int LogLevel { get; private set; }

		public static int Sessions
		{
			get { lock (sessions) return sessions.Count; }
		}

		public static int Open()
		{
			lock (sessions)
			{
				sessions.Add(++lastSession);
				return lastSession;
			}
		}

		public static void Close(int session)
		{
			lock (sessions) sessions.Remove(session);
		}

		public static int SetExclusiveRouting(int session, uint routing)
		{
			lock (sessions)
			{
				if (!sessions.Contains(session)) return Refused;
				ExclusiveRouting = routing;
				return 0;
			}
		}

		public static int SetLogLevel(int session, int level)
		{
			lock (sessions)
			{
				if (!sessions.Contains(session)) return Refused;
				LogLevel = level;
				return 0;
			}
		}
	}
}
