/*
 * Stores a native pointer inside a HandleRef; getCPtr is the only path that returns it to native
 * calls.
 */
namespace Playground {
using System;
using System.Runtime.InteropServices;

public class SWIGTYPE_p_UserProfile {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_UserProfile(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_UserProfile() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_UserProfile obj) {
    // A null argument gives a zero handle instead of throwing.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}

}
