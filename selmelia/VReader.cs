using System;
using System.Runtime.InteropServices;
namespace selmelia {
public unsafe class SmartphoneReader : IDisposable {
private VReader* rd;
public SmartphoneReader(SmartphoneReader src) {
// Allocates the 48-byte native block that asp fills from src. If the allocation yields null, rd
// stays null.
var ctxptr = (VReader*)Module1.@new(48);
bool constructed = false;
try {
if (ctxptr != null) {
rd = Module1.asp(ctxptr , src.rd);
}
else {
rd = null;
}
constructed = true;
}
finally {
// When asp throws, rd never received the block, so the block is freed here.
if (!constructed) {
Module1.delete(ctxptr , 48);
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
Module1.asq(ptr);
// The size 48 must match the allocation in the copy constructor.
Module1.delete(ptr , 48);
rd = null;
}
public void Open() {
if (Module1.ash(rd) != 0) {
throw new System.InvalidOperationException("Reader open failed");
}
}
public void Close() {
Module1.asi(rd);
}
public void stopPairing() {
if (Module1.atc(rd) != 0) {
throw new System.InvalidOperationException("Reader stopPairing failed");
}
}
public void eject() {
if (Module1.ate(rd) != 0) {
throw new System.InvalidOperationException("Reader eject failed");
}
}
public string devName {
get {
return new string(Module1.asr(rd));
}
}
public override string ToString() {
return new string(Module1.asr(rd));
}
public void enableDiscovery(int timeout_sec) {
if (Module1.ass(rd, (uint)timeout_sec) != 0) {
throw new System.InvalidOperationException("Reader enableDiscovery failed");
}
}
public void disableDiscovery() {
if (Module1.ast(rd) != 0) {
throw new System.InvalidOperationException("Reader disableDiscovery failed");
}
}
public void approveDHCode(uint code) {
if (Module1.ata(rd, code) != 0) {
throw new System.InvalidOperationException("Reader approveDHPairing failed");
}
}
public static SmartphoneReader[] getReadersList() {
var list = new SmartphoneReader[Module1.asn()];
for (int i = 0; i < list.Length; ++i) {
var ctxptr = (VReader*)Module1.@new(48);
if (Module1.aso(ctxptr, i) == null) {
Module1.delete(ctxptr , 48);
throw new System.InvalidOperationException("Reader getReadersList failed");
}
list[i] = new SmartphoneReader(ctxptr);
}
return list;
}
public bool haveCard() {
bool present;
if (Module1.asj(rd, &present) != 0) {
throw new System.InvalidOperationException("Reader haveCard failed");
}
return present;
}
public string pairingName {
get {
var name = Module1.ask(rd);
if (name == null) {
throw new System.InvalidOperationException("Reader pairingName failed");
}
return take(name);
}
}
public bool pairingInProgress() {
bool inProgress;
if (Module1.asl(rd, &inProgress) != 0) {
throw new System.InvalidOperationException("Reader pairingInProgress failed");
}
return inProgress;
}
public bool doingDiscovery() {
bool on;
if (Module1.asm(rd, &on) != 0) {
throw new System.InvalidOperationException("Reader doingDiscovery failed");
}
return on;
}
// JPAKE pairing: returns the seed that the phone is to be given.
public string startPairing() {
char* seed;
if (Module1.atd(rd, &seed) != 0) {
Module1.free(seed);
throw new System.InvalidOperationException("Reader startPairing failed");
}
return take(seed);
}
// ECDH pairing: blocks until the phone answers with its label and the code, or the pairing ends.
public uint doDHPairing(int timeout, ref string label) {
char* l;
uint code;
if (Module1.atb(rd, (uint)timeout, &l, &code) != 0) {
Module1.free(l);
throw new System.InvalidOperationException("Reader doDHPairing failed");
}
label = take(l);
return code;
}
// Copies a string that Module1 handed over and frees it.
private static string take(char* s) {
try {
return new string(s);
}
finally {
Module1.free(s);
}
}
protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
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
