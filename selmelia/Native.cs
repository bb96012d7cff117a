using System;
using System.Runtime.InteropServices;
using selmelia.Stubs;
namespace selmelia {
/// <summary>
/// The 48-byte native reader block: the device node it stands for and its name.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 48)]
internal unsafe struct VReader {
public int node;
public char* name;
}
/// <summary>
/// The assembly's own native half: reader blocks and strings live in native memory, and the calls go
/// to the virtual reader driver. Status calls return 0 when the driver takes them.
/// </summary>
internal static unsafe class Native {
public static void* @new(int size) {
return (void*)Marshal.AllocHGlobal(size);
}
public static void delete(void* ptr, int size) {
Marshal.FreeHGlobal((IntPtr)ptr);
}
public static void free(void* ptr) {
Marshal.FreeHGlobal((IntPtr)ptr);
}
private static char* str(string s) {
return (char*)Marshal.StringToHGlobalUni(s);
}
// Readers and drivers: one of each per device node, in the driver's order.
public static int ReaderCount() {
return VirtualReaderDevice.Nodes().Length;
}
public static VReader* GetReader(VReader* rd, int index) {
var nodes = VirtualReaderDevice.Nodes();
if (index >= nodes.Length) return null;
rd->node = nodes[index];
rd->name = str(VirtualReaderDevice.ReaderName(rd->node));
return rd;
}
public static VReader* CopyReader(VReader* rd, VReader* src) {
rd->node = src->node;
rd->name = str(new string(src->name));
return rd;
}
public static void DestroyReader(VReader* rd) {
free(rd->name);
}
public static int OpenReader(VReader* rd) {
return VirtualReaderDevice.Open(rd->node);
}
public static int CloseReader(VReader* rd) {
return VirtualReaderDevice.Close(rd->node);
}
public static char* ReaderName(VReader* rd) {
return rd->name;
}
public static int HaveCard(VReader* rd, bool* present) {
string card; bool pairing, discovering;
int status = VirtualReaderDevice.State(rd->node, out card, out pairing, out discovering);
*present = card != null;
return status;
}
// The paired phone's name, to be freed by the caller; null when there is none.
public static char* PairingName(VReader* rd) {
string card; bool pairing, discovering;
VirtualReaderDevice.State(rd->node, out card, out pairing, out discovering);
return str(card);
}
public static int PairingInProgress(VReader* rd, bool* inProgress) {
string card; bool discovering;
return VirtualReaderDevice.State(rd->node, out card, out *inProgress, out discovering);
}
public static int DoingDiscovery(VReader* rd, bool* on) {
string card; bool pairing;
return VirtualReaderDevice.State(rd->node, out card, out pairing, out *on);
}
public static int EnableDiscovery(VReader* rd, uint timeout_sec) {
return VirtualReaderDevice.EnableDiscovery(rd->node, timeout_sec);
}
public static int DisableDiscovery(VReader* rd) {
return VirtualReaderDevice.DisableDiscovery(rd->node);
}
// JPAKE: the seed goes to *seed, to be freed by the caller.
public static int StartPairing(VReader* rd, char** seed) {
string s;
int status = VirtualReaderDevice.StartPairing(rd->node, out s);
*seed = str(s);
return status;
}
// ECDH: the phone's label goes to *label, to be freed by the caller.
public static int DoDHPairing(VReader* rd, uint timeout_sec, char** label, uint* code) {
string l;
int status = VirtualReaderDevice.DhPairing(rd->node, timeout_sec, out l, out *code);
*label = str(l);
return status;
}
public static int ApproveDHCode(VReader* rd, uint code) {
return VirtualReaderDevice.ApproveCode(rd->node, code);
}
public static int StopPairing(VReader* rd) {
return VirtualReaderDevice.StopPairing(rd->node);
}
public static int Eject(VReader* rd) {
return VirtualReaderDevice.Eject(rd->node);
}
public static int AddRules() {
return VirtualReaderDevice.AddFirewallRule("Smartphone Virtual Reader discovery")
| VirtualReaderDevice.AddFirewallRule("Smartphone Virtual Reader pairing");
}
public static uint InstallDevice(char* hwID) {
return (uint)VirtualReaderDevice.Install(new string(hwID));
}
// The driver of the device node at index: its path, its instance ID and a handle (the node, in a
// native block freed by CloseDriver).
public static int GetDriver(int index, char** path, char** id, void** hDevice) {
var nodes = VirtualReaderDevice.Nodes();
if (index >= nodes.Length) return VirtualReaderDevice.Refused;
*path = str(VirtualReaderDevice.ReaderName(nodes[index]));
*id = str(VirtualReaderDevice.InstanceId(nodes[index]));
int* node = (int*)@new(sizeof(int));
*node = nodes[index];
*hDevice = node;
return 0;
}
public static int RemoveDevice(void* hDevice) {
return VirtualReaderDevice.Remove(*(int*)hDevice);
}
public static void CloseDriver(void* hDevice) {
free(hDevice);
}
}
}
