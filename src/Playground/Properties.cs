/*
 * Wraps a native key-value property set held by pointer, with typed add and get calls for string,
 * int and bool values forwarded through PlaygroundPINVOKE. After each of these calls returns, any
 * exception the native side left pending is rethrown in C#. The default and copy constructors
 * create owned native objects, which Dispose or the finalizer deletes at most once.
 */
namespace Playground {

using System;
using System.Runtime.InteropServices;

public class Properties : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal Properties(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  public Properties() : this(PlaygroundPINVOKE.new_Properties__SWIG_0(), true) {
  }

  /// <summary>
  /// The copy is a new owned native object; a null instance is passed as a zero pointer, and any
  /// failure surfaces as the pending exception thrown below.
  /// </summary>
  public Properties(Properties instance) : this(PlaygroundPINVOKE.new_Properties__SWIG_1(Properties.getCPtr(instance)), true) {
    if (PlaygroundPINVOKE.SWIGPendingException.Pending) throw PlaygroundPINVOKE.SWIGPendingException.Retrieve();
  }

  internal static HandleRef getCPtr(Properties obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~Properties() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      // A zero handle means the object was already disposed or never allocated, so a later call
      // only suppresses finalization.
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          PlaygroundPINVOKE.delete_Properties(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public void AddString(string key, string value) {
    PlaygroundPINVOKE.Properties_AddString(swigCPtr, key, value);
    if (PlaygroundPINVOKE.SWIGPendingException.Pending) throw PlaygroundPINVOKE.SWIGPendingException.Retrieve();
  }

  public void AddInt(string key, int value) {
    PlaygroundPINVOKE.Properties_AddInt(swigCPtr, key, value);
    if (PlaygroundPINVOKE.SWIGPendingException.Pending) throw PlaygroundPINVOKE.SWIGPendingException.Retrieve();
  }

  public void AddBool(string key, bool value) {
    PlaygroundPINVOKE.Properties_AddBool(swigCPtr, key, value);
    if (PlaygroundPINVOKE.SWIGPendingException.Pending) throw PlaygroundPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The value for a missing key, or for a key stored with another type, comes from native code;
  /// errors arrive as the pending exception.
  /// </summary>
  public string GetString(string key) {
    string ret = PlaygroundPINVOKE.Properties_GetString(swigCPtr, key);
    if (PlaygroundPINVOKE.SWIGPendingException.Pending) throw PlaygroundPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int GetInt(string key) {
    int ret = PlaygroundPINVOKE.Properties_GetInt(swigCPtr, key);
    if (PlaygroundPINVOKE.SWIGPendingException.Pending) throw PlaygroundPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool GetBool(string key) {
    bool ret = PlaygroundPINVOKE.Properties_GetBool(swigCPtr, key);
    if (PlaygroundPINVOKE.SWIGPendingException.Pending) throw PlaygroundPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}

}
