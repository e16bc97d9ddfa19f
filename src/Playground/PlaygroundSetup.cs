/*
 * Wraps a native setup object and exposes static calls that configure and start a native SDK
 * through PlaygroundPINVOKE. Init returns a Facade wrapper over a native pointer, or null when the
 * native side returns zero, and rethrows any exception the native call left pending. The instance
 * part only manages one native pointer: the constructor allocates it, and Dispose or the finalizer
 * frees it once.
 */
namespace Playground {

using System;
using System.Runtime.InteropServices;

public class PlaygroundSetup : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal PlaygroundSetup(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    // HandleRef ties the wrapper to the pointer, so the wrapper stays reachable for the length of
    // each native call that receives it.
    swigCPtr = new HandleRef(this, cPtr);
  }

  public PlaygroundSetup() : this(PlaygroundPINVOKE.new_PlaygroundSetup(), true) {
  }

  internal static HandleRef getCPtr(PlaygroundSetup obj) {
    // A null wrapper is passed to native code as a zero pointer.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~PlaygroundSetup() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          // The flag is cleared before deleting, so a repeated Dispose never deletes twice.
          swigCMemOwn = false;
          PlaygroundPINVOKE.delete_PlaygroundSetup(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public static void SetNeedInitializeUbiservices(bool needInitialize) {
    PlaygroundPINVOKE.PlaygroundSetup_SetNeedInitializeUbiservices(needInitialize);
  }

  public static void SetWorkWithMsdk(bool workWithMsdk) {
    PlaygroundPINVOKE.PlaygroundSetup_SetWorkWithMsdk(workWithMsdk);
  }

  public static bool GetWorkWithMsdk() {
    bool ret = PlaygroundPINVOKE.PlaygroundSetup_GetWorkWithMsdk();
    return ret;
  }

  public static void InitSDK() {
    PlaygroundPINVOKE.PlaygroundSetup_InitSDK();
  }

  public static bool UninitSDK() {
    bool ret = PlaygroundPINVOKE.PlaygroundSetup_UninitSDK();
    return ret;
  }

  public static Facade Init(GameConfig gameConfig, FirstPartyEnvironment environment) {
    IntPtr cPtr = PlaygroundPINVOKE.PlaygroundSetup_Init__SWIG_0(GameConfig.getCPtr(gameConfig), (int)environment);
    // The Facade is built with ownership false, so disposing it never deletes the native object.
    Facade ret = (cPtr == IntPtr.Zero) ? null : new Facade(cPtr, false);
    if (PlaygroundPINVOKE.SWIGPendingException.Pending) throw PlaygroundPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static Facade Init(GameConfig gameConfig) {
    IntPtr cPtr = PlaygroundPINVOKE.PlaygroundSetup_Init__SWIG_1(GameConfig.getCPtr(gameConfig));
    Facade ret = (cPtr == IntPtr.Zero) ? null : new Facade(cPtr, false);
    if (PlaygroundPINVOKE.SWIGPendingException.Pending) throw PlaygroundPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static void Uninit() {
    PlaygroundPINVOKE.PlaygroundSetup_Uninit();
  }

}

}
