/*
 * Holds an opaque native pointer for managed code to pass back into native calls; nothing here
 * reads, copies or frees what it points to.
 */
namespace Playground {
using System;
using System.Runtime.InteropServices;

public class SWIGTYPE_p_FriendsFlowExternalCallback {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_FriendsFlowExternalCallback(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_FriendsFlowExternalCallback() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_FriendsFlowExternalCallback obj) {
    // A null wrapper yields a zero pointer, so native code receives null.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}

}
