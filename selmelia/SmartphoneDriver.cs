/*
 * Keeps a driver's native path, instance ID and device handle, reads the strings back as managed
 * strings, and on Dispose closes the handle, then frees both strings.
 */
using System;
namespace selmelia {
public unsafe partial class SmartphoneDriver : IDisposable {
protected static char* hwID;
protected char* devPath;
protected char* devID;
protected void* hDevice;
private void ReleaseDriver() {
Close();
Native.free(devPath);
Native.free(devID);
devPath = null;
devID = null;
}
public string devName {
get {
return new string(devPath);
}
}
public override string ToString() {
return new string(devID);
}
protected virtual void Dispose(bool disposing) {
if (disposing) {
ReleaseDriver();
}
}
public void Dispose() {
Dispose(true);
GC.SuppressFinalize(this);
}
public enum pairingStatus {
pairingSuccessfull,
pairingTimeout,
pairingFailure
}
}
}
