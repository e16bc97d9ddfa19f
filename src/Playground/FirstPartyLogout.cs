/*
 * Describes a native asynchronous logout request, derived from AsyncMethodBaseVoid, that takes no
 * settings. The public constructor creates a native object and owns it, and GetName returns its
 * native name. IsSameType and DynamicCast identify or convert a generic AsyncMethodInterface.
 * Dispose frees the native object when owned and then disposes the base.
 */
namespace Playground {

using System;
using System.Runtime.InteropServices;

public class FirstPartyLogout : AsyncMethodBaseVoid {
  private HandleRef swigCPtr;

  internal FirstPartyLogout(IntPtr cPtr, bool cMemoryOwn) : base(PlaygroundPINVOKE.FirstPartyLogout_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  public FirstPartyLogout() : this(PlaygroundPINVOKE.new_FirstPartyLogout(), true) {
  }

  internal static HandleRef getCPtr(FirstPartyLogout obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~FirstPartyLogout() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        // Ownership is dropped before the delete and the handle is zeroed after it, so a later
        // Dispose call deletes nothing.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          PlaygroundPINVOKE.delete_FirstPartyLogout(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override string GetName() {
    string ret = PlaygroundPINVOKE.FirstPartyLogout_GetName(swigCPtr);
    return ret;
  }

  public static bool IsSameType(AsyncMethodInterface method) {
    bool ret = PlaygroundPINVOKE.FirstPartyLogout_IsSameType(AsyncMethodInterface.getCPtr(method));
    if (PlaygroundPINVOKE.SWIGPendingException.Pending) throw PlaygroundPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static FirstPartyLogout DynamicCast(AsyncMethodInterface method) {
    IntPtr cPtr = PlaygroundPINVOKE.FirstPartyLogout_DynamicCast(AsyncMethodInterface.getCPtr(method));
    // A zero pointer means the method is of another type and gives null. Otherwise the wrapper is
    // non-owning.
    FirstPartyLogout ret = (cPtr == IntPtr.Zero) ? null : new FirstPartyLogout(cPtr, false);
    if (PlaygroundPINVOKE.SWIGPendingException.Pending) throw PlaygroundPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}

}
