/*
 * Subclass of FutureBaseString that adds no methods of its own, only a native constructor and its
 * own release step. Its Dispose deletes the native object if this wrapper owns it, then runs the
 * base Dispose chain.
 */
using System;
using System.Runtime.InteropServices;

namespace Playground {
  public class FutureString : FutureBaseString {
    private HandleRef swigCPtr;

    /// <summary>
    /// The base gets the pointer converted to FutureBaseString's type, while this class keeps its
    /// own.
    /// </summary>
    internal FutureString(IntPtr cPtr, bool cMemoryOwn) : base(PlaygroundPINVOKE.FutureString_SWIGUpcast(cPtr), cMemoryOwn) {
      swigCPtr = new HandleRef(this, cPtr);
    }

    public FutureString() : this(PlaygroundPINVOKE.new_FutureString(), true) {
    }

    internal static HandleRef getCPtr(FutureString obj) {
      return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
    }

    ~FutureString() {
      Dispose();
    }

    public override void Dispose() {
      lock(this) {
        if(swigCPtr.Handle != IntPtr.Zero) {
          if(swigCMemOwn) {
            swigCMemOwn = false;
            PlaygroundPINVOKE.delete_FutureString(swigCPtr);
          }
          swigCPtr = new HandleRef(null, IntPtr.Zero);
        }
        GC.SuppressFinalize(this);
        base.Dispose();
      }
    }

  }
}
