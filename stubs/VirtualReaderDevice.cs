// Stand-in for the virtual smart-card reader driver and the phone that pairs with it: a device, not
// rebuilt. It keeps its device nodes in this process and plays one nearby phone, named by the
// VREADER_PHONE environment variable, that answers a pairing after a short delay; a paired phone is
// the reader's card. Every call returns 0 when taken and a non-zero status when refused.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Threading;

namespace selmelia.Stubs
{
    public static class VirtualReaderDevice
    {
        public const int Refused = 1;
        private static readonly TimeSpan answerDelay = TimeSpan.FromSeconds(2);

        private class Node
        {
            public int id;
            public string hwId;
            public bool open;
            public string card;
            public DateTime discoveryEnd, pairingEnd, answerAt;
            public bool jpake;
            public uint code;
        }

        private static readonly object sync = new object();
        private static readonly List<Node> nodes = new List<Node>();
        private static int lastId;
        public static readonly List<string> FirewallRules = new List<string>();

        public static string PhoneName
        {
            get { return Environment.GetEnvironmentVariable("VREADER_PHONE") ?? "Nearby phone"; }
        }

        public static int AddFirewallRule(string rule)
        {
            lock (sync)
            {
                if (!FirewallRules.Contains(rule)) FirewallRules.Add(rule);
                return 0;
            }
        }

        public static int Install(string hwId)
        {
            lock (sync)
            {
                nodes.Add(new Node { id = ++lastId, hwId = hwId });
                return 0;
            }
        }

        /// <summary>The device nodes in install order; readers and drivers are both listed in it.</summary>
        public static int[] Nodes()
        {
            lock (sync) return nodes.ConvertAll(n => n.id).ToArray();
        }

        public static string ReaderName(int id)
        {
            lock (sync) return Find(id, false) == null ? null : "Smartphone Virtual Reader " + id;
        }

        public static string InstanceId(int id)
        {
            lock (sync)
            {
                var n = Find(id, false);
                return n == null ? null : n.hwId + "\\" + id.ToString("D4");
            }
        }

        public static int Remove(int id)
        {
            return Set(id, false, n => nodes.Remove(n));
        }

        public static int Open(int id)
        {
            return Set(id, false, n => n.open = true);
        }

        public static int Close(int id)
        {
            return Set(id, true, n => n.open = false);
        }

        public static int State(int id, out string card, out bool pairing, out bool discovering)
        {
            lock (sync)
            {
                var n = Find(id, true);
                var now = DateTime.UtcNow;
                card = n == null ? null : n.card;
                pairing = n != null && n.pairingEnd > now;
                discovering = n != null && n.discoveryEnd > now;
                return n == null ? Refused : 0;
            }
        }

        public static int Eject(int id)
        {
            lock (sync)
            {
                var n = Find(id, true);
                if (n == null || n.card == null) return Refused;
                n.card = null;
                return 0;
            }
        }

        public static int EnableDiscovery(int id, uint timeout)
        {
            return Set(id, true, n => n.discoveryEnd = DateTime.UtcNow.AddSeconds(timeout));
        }

        public static int DisableDiscovery(int id)
        {
            return Set(id, true, n => n.discoveryEnd = DateTime.MinValue);
        }

        /// <summary>JPAKE: hands back a fresh seed, which the phone completes after the delay.</summary>
        public static int StartPairing(int id, out string seed)
        {
            seed = BitConverter.ToString(Random(6)).Replace("-", "");
            return Set(id, true, n => Begin(n, true, DateTime.MaxValue));
        }

        /// <summary>
        /// ECDH: waits for the phone's answer, then hands back its label and the code both sides
        /// compute from their random values. Refused when the pairing ends first.
        /// </summary>
        public static int DhPairing(int id, uint timeout, out string label, out uint code)
        {
            label = null;
            code = 0;
            lock (sync)
            {
                var n = Find(id, true);
                if (n == null) return Refused;
                var end = DateTime.UtcNow.AddSeconds(timeout);
                Begin(n, false, end);
                while (nodes.Contains(n) && n.pairingEnd == end && DateTime.UtcNow < n.answerAt && DateTime.UtcNow < end)
                {
                    Monitor.Wait(sync, TimeSpan.FromMilliseconds(Math.Max(1, (n.answerAt - DateTime.UtcNow).TotalMilliseconds)));
                }
                if (!nodes.Contains(n) || n.pairingEnd != end || end <= n.answerAt) return Refused;
                // The reader's 16 random bytes and the phone's 16 give the code.
                using (var sha = SHA256.Create())
                {
                    n.code = BitConverter.ToUInt32(sha.ComputeHash(Random(32)), 0) % 1000000;
                }
                label = PhoneName;
                code = n.code;
                return 0;
            }
        }

        public static int ApproveCode(int id, uint code)
        {
            lock (sync)
            {
                var n = Find(id, true);
                var now = DateTime.UtcNow;
                if (n == null || n.jpake || n.pairingEnd <= now || now < n.answerAt) return Refused;
                n.pairingEnd = DateTime.MinValue;
                if (code != n.code) return Refused;
                n.card = PhoneName;
                return 0;
            }
        }

        public static int StopPairing(int id)
        {
            return Set(id, true, n => n.pairingEnd = DateTime.MinValue);
        }

        private static void Begin(Node n, bool jpake, DateTime end)
        {
            n.jpake = jpake;
            n.answerAt = DateTime.UtcNow + answerDelay;
            n.pairingEnd = end;
        }

        private static int Set(int id, bool mustBeOpen, Action<Node> change)
        {
            lock (sync)
            {
                var n = Find(id, mustBeOpen);
                if (n == null) return Refused;
                change(n);
                Monitor.PulseAll(sync);
                return 0;
            }
        }

        /// <summary>
        /// The node of that id, or null when it is gone or, where it must be, not open; a JPAKE
        /// pairing whose answer is due is completed first. Callers hold the lock.
        /// </summary>
        private static Node Find(int id, bool mustBeOpen)
        {
            var n = nodes.Find(x => x.id == id);
            if (n == null || (mustBeOpen && !n.open)) return null;
            if (n.jpake && n.pairingEnd > n.answerAt && DateTime.UtcNow >= n.answerAt)
            {
                n.card = PhoneName;
                n.pairingEnd = DateTime.MinValue;
            }
            return n;
        }

        private static byte[] Random(int length)
        {
            var bytes = new byte[length];
            using (var rng = RandomNumberGenerator.Create()) rng.GetBytes(bytes);
            return bytes;
        }
    }
}
