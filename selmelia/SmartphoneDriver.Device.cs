/*
 * Builds one SmartphoneDriver per device node, by index, installs new nodes under the static
 * hardware ID, and turns a non-zero native status into InvalidOperationException, except for
 * installDevice, which returns its status.
 */
using System;
using System.Runtime.InteropServices;
namespace selmelia {
public unsafe partial class SmartphoneDriver {
static SmartphoneDriver() {
// The hardware ID that the virtual reader's device nodes are installed under.
hwID = (char*)Marshal.StringToHGlobalUni("ROOT\\SMARTPHONEVREADER");
}
private SmartphoneDriver(int index) {
char* path;
char* id;
void* h;
if (Native.GetDriver(index, &path, &id, &h) != 0) {
throw new System.InvalidOperationException("Reader getDriversList failed");
}
devPath = path;
devID = id;
hDevice = h;
}
public static void addRules() {
if (Native.AddRules() != 0) {
throw new System.InvalidOperationException("Reader addRules failed");
}
}
public static uint installDevice() {
return Native.InstallDevice(hwID);
}
public static SmartphoneDriver[] getDriversList() {
// The count is read once; if a node is gone before its index is reached, GetDriver refuses and
// that constructor throws.
var list = new SmartphoneDriver[Native.ReaderCount()];
for (int i = 0; i < list.Length; ++i) {
list[i] = new SmartphoneDriver(i);
}
return list;
}
public void removeDevice() {
if (Native.RemoveDevice(hDevice) != 0) {
throw new System.InvalidOperationException("Reader removeDevice failed");
}
}
public void Close() {
Native.CloseDriver(hDevice);
// hDevice is nulled because CloseDriver frees the block it points to.
hDevice = null;
}
}
}
