/*
 * Wraps a native future that yields a string, so managed code can poll whether it succeeded,
 * failed, was cancelled or is still processing, block on Wait, cancel it, and read its error,
 * description or result. Every method forwards the held pointer to a PlaygroundPINVOKE call; the
 * only managed state is the handle and the ownership flag checked in Dispose.
 */
using System;
using System.Runtime.InteropServices;

namespace Playground {
  public class FutureBaseString : AsyncInterface {
    private HandleRef swigCPtr;

    /// <summary>
    /// The base class receives the pointer converted to its own type, while this class keeps the
    /// original pointer for its own native calls.
    /// </summary>
    internal FutureBaseString(IntPtr cPtr, bool cMemoryOwn) : base(PlaygroundPINVOKE.FutureBaseString_SWIGUpcast(cPtr), cMemoryOwn) {
      swigCPtr = new HandleRef(this, cPtr);
    }

    public FutureBaseString() : this(PlaygroundPINVOKE.new_FutureBaseString__SWIG_0(), true) {
    }

    /// <summary>
    /// Copy constructor: a null other is passed as a zero pointer, and any error the native side
    /// recorded is rethrown here as a managed exception.
    /// </summary>
    public FutureBaseString(FutureBaseString other) : this(PlaygroundPINVOKE.new_FutureBaseString__SWIG_1(FutureBaseString.getCPtr(other)), true) {
      if (PlaygroundPINVOKE.SWIGPendingException.Pending)
        throw PlaygroundPINVOKE.SWIGPendingException.Retrieve();
    }

    internal static HandleRef getCPtr(FutureBaseString obj) {
      return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
    }

    ~FutureBaseString() {
      Dispose();
    }

    /// <summary>
    /// Ownership is cleared before the native delete and the handle is zeroed after it, so a second
    /// call, such as from the finalizer, does no native work; the lock keeps two threads from
    /// deleting the same object.
    /// </summary>
    public override void Dispose() {
      lock(this) {
        if(swigCPtr.Handle != IntPtr.Zero) {
          if(swigCMemOwn) {
            swigCMemOwn = false;
            PlaygroundPINVOKE.delete_FutureBaseString(swigCPtr);
          }
          swigCPtr = new HandleRef(null, IntPtr.Zero);
        }
        GC.SuppressFinalize(this);
        base.Dispose();
      }
    }

    public override bool HasSucceeded() {
      bool ret = PlaygroundPINVOKE.FutureBaseString_HasSucceeded(swigCPtr);
      return ret;
    }

    public override bool HasFailed() {
      bool ret = PlaygroundPINVOKE.FutureBaseString_HasFailed(swigCPtr);
      return ret;
    }

    public override ErrorDetails GetError() {
      // The returned ErrorDetails owns its native object and is responsible for releasing it.
      ErrorDetails ret = new ErrorDetails(PlaygroundPINVOKE.FutureBaseString_GetError(swigCPtr), true);
      return ret;
    }

    public override bool IsCanceled() {
      bool ret = PlaygroundPINVOKE.FutureBaseString_IsCanceled(swigCPtr);
      return ret;
    }

    public override bool IsProcessing() {
      bool ret = PlaygroundPINVOKE.FutureBaseString_IsProcessing(swigCPtr);
      return ret;
    }

    public override bool Wait(uint timeout) {
      bool ret = PlaygroundPINVOKE.FutureBaseString_Wait(swigCPtr, (uint)timeout);
      return ret;
    }

    public override void Cancel() {
      PlaygroundPINVOKE.FutureBaseString_Cancel(swigCPtr);
    }

    public override string GetDescription() {
      string ret = PlaygroundPINVOKE.FutureBaseString_GetDescription(swigCPtr);
      return ret;
    }

    public bool IsValid() {
      bool ret = PlaygroundPINVOKE.FutureBaseString_IsValid(swigCPtr);
      return ret;
    }

    public string GetResult() {
      string ret = PlaygroundPINVOKE.FutureBaseString_GetResult(swigCPtr);
      return ret;
    }

  }
}
