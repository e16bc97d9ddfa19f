/*
 * Declares flag constants for first-party platforms and static helpers that ask native code about
 * support for them. Instances only wrap a native pointer handed in through the internal
 * constructor.
 */
namespace Playground {

using System;
using System.Runtime.InteropServices;

public class FirstPartyId : IDisposable {
  public const int kInvalid = -1;
  public const int kNone = 0;
  /// <summary>
  /// Apart from kInvalid and kNone, each constant is a distinct power of two, so several can share
  /// one int. For example, kPSN | kXBL gives 6, and 6 &amp; kXBL is nonzero while 6 &amp; kFacebook
  /// is 0.
  /// </summary>
  public const int kFacebook = 1;
  public const int kPSN = 2;
  public const int kXBL = 4;
  public const int kGameCenter = 8;
  public const int kGooglePlay = 16;

  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal FirstPartyId(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(FirstPartyId obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~FirstPartyId() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          PlaygroundPINVOKE.delete_FirstPartyId(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public static int GetSupported() {
    int ret = PlaygroundPINVOKE.FirstPartyId_GetSupported();
    return ret;
  }

  public static bool IsSupported(int value, int supported) {
    // Both the value and the supported mask are passed unchanged to the native check. The
    // one-argument overload below passes no mask at all.
    bool ret = PlaygroundPINVOKE.FirstPartyId_IsSupported__SWIG_0(value, supported);
    return ret;
  }

  public static bool IsSupported(int value) {
    bool ret = PlaygroundPINVOKE.FirstPartyId_IsSupported__SWIG_1(value);
    return ret;
  }

  public static bool CanBeRegistered(int value) {
    bool ret = PlaygroundPINVOKE.FirstPartyId_CanBeRegistered(value);
    return ret;
  }

}

}
