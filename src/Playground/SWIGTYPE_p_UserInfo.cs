/*
 * Carries a native pointer as an opaque token, built internally from an IntPtr and read back only
 * by getCPtr.
 */
namespace Playground {
using System;
using System.Runtime.InteropServices;

public class SWIGTYPE_p_UserInfo {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_UserInfo(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_UserInfo() {
    // Subclasses start with a zero pointer and no owning wrapper.
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_UserInfo obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}

}
