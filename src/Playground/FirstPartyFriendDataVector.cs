/*
 * Wraps a native vector of friend records. It keeps its own pointer and hands an upcast pointer to
 * the StdVectorFirstPartyFriendData base. When it owns the native object, it frees that object
 * before letting the base dispose.
 */
namespace Playground {

using System;
using System.Runtime.InteropServices;

public class FirstPartyFriendDataVector : StdVectorFirstPartyFriendData {
  private HandleRef swigCPtr;

  internal FirstPartyFriendDataVector(IntPtr cPtr, bool cMemoryOwn) : base(PlaygroundPINVOKE.FirstPartyFriendDataVector_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  public FirstPartyFriendDataVector() : this(PlaygroundPINVOKE.new_FirstPartyFriendDataVector__SWIG_0(), true) {
  }

  public FirstPartyFriendDataVector(int iSize) : this(PlaygroundPINVOKE.new_FirstPartyFriendDataVector__SWIG_1(iSize), true) {
  }

  internal static HandleRef getCPtr(FirstPartyFriendDataVector obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~FirstPartyFriendDataVector() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          // The ownership flag is inherited from the base, so clearing it here is visible to
          // base.Dispose below.
          swigCMemOwn = false;
          PlaygroundPINVOKE.delete_FirstPartyFriendDataVector(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

}

}
