/*
 * Describes a native asynchronous session-renewal request, derived from AsyncMethodBaseVoid, with
 * no parameters of its own. The wrapper holds the derived pointer while the base holds an upcast
 * one. GetName reads the native name, and IsSameType and DynamicCast examine a generic
 * AsyncMethodInterface. Dispose releases the native request when owned, before disposing the base.
 */
namespace Playground {

using System;
using System.Runtime.InteropServices;

public class FirstPartyRenewSession : AsyncMethodBaseVoid {
  private HandleRef swigCPtr;

  internal FirstPartyRenewSession(IntPtr cPtr, bool cMemoryOwn) : base(PlaygroundPINVOKE.FirstPartyRenewSession_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  public FirstPartyRenewSession() : this(PlaygroundPINVOKE.new_FirstPartyRenewSession(), true) {
  }

  internal static HandleRef getCPtr(FirstPartyRenewSession obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~FirstPartyRenewSession() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          PlaygroundPINVOKE.delete_FirstPartyRenewSession(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override string GetName() {
    string ret = PlaygroundPINVOKE.FirstPartyRenewSession_GetName(swigCPtr);
    return ret;
  }

  public static bool IsSameType(AsyncMethodInterface method) {
    bool ret = PlaygroundPINVOKE.FirstPartyRenewSession_IsSameType(AsyncMethodInterface.getCPtr(method));
    // Any exception left pending by the native type check is rethrown here rather than lost.
    if (PlaygroundPINVOKE.SWIGPendingException.Pending) throw PlaygroundPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static FirstPartyRenewSession DynamicCast(AsyncMethodInterface method) {
    IntPtr cPtr = PlaygroundPINVOKE.FirstPartyRenewSession_DynamicCast(AsyncMethodInterface.getCPtr(method));
    // Returns null when the method is of another type. Otherwise it returns a wrapper without
    // ownership, whose Dispose skips delete_FirstPartyRenewSession.
    FirstPartyRenewSession ret = (cPtr == IntPtr.Zero) ? null : new FirstPartyRenewSession(cPtr, false);
    if (PlaygroundPINVOKE.SWIGPendingException.Pending) throw PlaygroundPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}

}
