using System;
namespace selmelia {
public unsafe class SmartphoneReader : IDisposable {
private VReader* rd;
public SmartphoneReader(SmartphoneReader src) {
// Allocates the native block that CopyReader fills from src. If the allocation yields null, rd
// stays null.
var ctxptr = (VReader*)Native.@new(sizeof(VReader));
bool constructed = false;
try {
if (ctxptr != null) {
rd = Native.CopyReader(ctxptr, src.rd);
}
else {
rd = null;
}
constructed = true;
}
finally {
// When CopyReader throws, rd never received the block, so the block is freed here.
if (!constructed) {
Native.delete(ctxptr, sizeof(VReader));
}
}
}

private SmartphoneReader(VReader* r) {
rd = r;
}
private void ReleaseReader() {
var ptr = rd;
// Makes repeated disposal a no-op once rd is null.
if (ptr==null) return;
Native.DestroyReader(ptr);
// The size must match the allocation in the copy constructor.
Native.delete(ptr, sizeof(VReader));
rd = null;
}
public void Open() {
if (Native.OpenReader(rd) != 0) {
throw new System.InvalidOperationException("Reader open failed");
}
}
public void Close() {
Native.CloseReader(rd);
}
public void stopPairing() {
if (Native.StopPairing(rd) != 0) {
throw new System.InvalidOperationException("Reader stopPairing failed");
}
}
public void eject() {
if (Native.Eject(rd) != 0) {
throw new System.InvalidOperationException("Reader eject failed");
}
}
public string devName {
get {
return new string(Native.ReaderName(rd));
}
}
public override string ToString() {
return new string(Native.ReaderName(rd));
}
public void enableDiscovery(int timeout_sec) {
if (Native.EnableDiscovery(rd, (uint)timeout_sec) != 0) {
throw new System.InvalidOperationException("Reader enableDiscovery failed");
}
}
public void disableDiscovery() {
if (Native.DisableDiscovery(rd) != 0) {
throw new System.InvalidOperationException("Reader disableDiscovery failed");
}
}
public void approveDHCode(uint code) {
if (Native.ApproveDHCode(rd, code) != 0) {
throw new System.InvalidOperationException("Reader approveDHPairing failed");
}
}
public static SmartphoneReader[] getReadersList() {
var list = new SmartphoneReader[Native.ReaderCount()];
for (int i = 0; i < list.Length; ++i) {
var ctxptr = (VReader*)Native.@new(sizeof(VReader));
if (Native.GetReader(ctxptr, i) == null) {
Native.delete(ctxptr, sizeof(VReader));
throw new System.InvalidOperationException("Reader getReadersList failed");
}
list[i] = new SmartphoneReader(ctxptr);
}
return list;
}
public bool haveCard() {
bool present;
if (Native.HaveCard(rd, &present) != 0) {
throw new System.InvalidOperationException("Reader haveCard failed");
}
return present;
}
public string pairingName {
get {
var name = Native.PairingName(rd);
if (name == null) {
throw new System.InvalidOperationException("Reader pairingName failed");
}
return take(name);
}
}
public bool pairingInProgress() {
bool inProgress;
if (Native.PairingInProgress(rd, &inProgress) != 0) {
throw new System.InvalidOperationException("Reader pairingInProgress failed");
}
return inProgress;
}
public bool doingDiscovery() {
bool on;
if (Native.DoingDiscovery(rd, &on) != 0) {
throw new System.InvalidOperationException("Reader doingDiscovery failed");
}
return on;
}
// JPAKE pairing: returns the seed that the phone is to be given.
public string startPairing() {
char* seed;
if (Native.StartPairing(rd, &seed) != 0) {
Native.free(seed);
throw new System.InvalidOperationException("Reader startPairing failed");
}
return take(seed);
}
// ECDH pairing: blocks until the phone answers with its label and the code, or the pairing ends.
public uint doDHPairing(int timeout, ref string label) {
char* l;
uint code;
if (Native.DoDHPairing(rd, (uint)timeout, &l, &code) != 0) {
Native.free(l);
throw new System.InvalidOperationException("Reader doDHPairing failed");
}
label = take(l);
return code;
}
// Copies a string that Native handed over and frees it.
private static string take(char* s) {
try {
return new string(s);
}
finally {
Native.free(s);
}
}
protected virtual void Dispose(bool disposing) {
if (disposing) {
ReleaseReader();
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
