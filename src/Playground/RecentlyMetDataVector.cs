/*
 * Wraps a native vector of RecentlyMetData that also acts as a StdVectorRecentlyMetData; the base
 * class receives an upcast pointer while this class keeps the derived one.
 */
namespace Playground {

using System;
using System.Runtime.InteropServices;

public class RecentlyMetDataVector : StdVectorRecentlyMetData {
  private HandleRef swigCPtr;

  internal RecentlyMetDataVector(IntPtr cPtr, bool cMemoryOwn) : base(PlaygroundPINVOKE.RecentlyMetDataVector_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  public RecentlyMetDataVector() : this(PlaygroundPINVOKE.new_RecentlyMetDataVector__SWIG_0(), true) {
  }

  public RecentlyMetDataVector(int iSize) : this(PlaygroundPINVOKE.new_RecentlyMetDataVector__SWIG_1(iSize), true) {
  }

  internal static HandleRef getCPtr(RecentlyMetDataVector obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~RecentlyMetDataVector() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        // swigCMemOwn is inherited from the base, and clearing it before the delete means it is
        // already false when base.Dispose runs below.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          PlaygroundPINVOKE.delete_RecentlyMetDataVector(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

}

}
