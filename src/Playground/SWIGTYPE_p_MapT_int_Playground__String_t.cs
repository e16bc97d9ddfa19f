/*
 * Keeps a native pointer to a map structure that managed code cannot inspect, handing it back
 * through getCPtr whenever a native call needs it.
 */
namespace Playground {
using System;
using System.Runtime.InteropServices;

public class SWIGTYPE_p_MapT_int_Playground__String_t {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_MapT_int_Playground__String_t(IntPtr cPtr, bool futureUse) {
    // Pairing the pointer with this keeps the wrapper reachable while a native call holds the
    // handle.
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_MapT_int_Playground__String_t() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_MapT_int_Playground__String_t obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}

}
