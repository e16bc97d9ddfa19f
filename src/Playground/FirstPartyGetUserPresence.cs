/*
 * Describes a native asynchronous request, derived from AsyncMethodBaseUsersProfiles, that asks
 * for the presence of a list of profile ids held in a StringVector. The id list goes to the native
 * constructor and can later be replaced or read through the profileIds property. IsSameType and
 * DynamicCast test or convert a generic AsyncMethodInterface. Dispose frees the native request
 * when owned, before the base disposes.
 */
namespace Playground {

using System;
using System.Runtime.InteropServices;

public class FirstPartyGetUserPresence : AsyncMethodBaseUsersProfiles {
  private HandleRef swigCPtr;

  internal FirstPartyGetUserPresence(IntPtr cPtr, bool cMemoryOwn) : base(PlaygroundPINVOKE.FirstPartyGetUserPresence_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  public FirstPartyGetUserPresence() : this(PlaygroundPINVOKE.new_FirstPartyGetUserPresence__SWIG_0(), true) {
  }

  /// <summary>
  /// Only the vector's handle is passed, and a null StringVector becomes a zero handle through
  /// getCPtr. Any exception the native side left pending is rethrown.
  /// </summary>
  public FirstPartyGetUserPresence(StringVector profilesIds) : this(PlaygroundPINVOKE.new_FirstPartyGetUserPresence__SWIG_1(StringVector.getCPtr(profilesIds)), true) {
    if (PlaygroundPINVOKE.SWIGPendingException.Pending) throw PlaygroundPINVOKE.SWIGPendingException.Retrieve();
  }

  internal static HandleRef getCPtr(FirstPartyGetUserPresence obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~FirstPartyGetUserPresence() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          PlaygroundPINVOKE.delete_FirstPartyGetUserPresence(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override string GetName() {
    string ret = PlaygroundPINVOKE.FirstPartyGetUserPresence_GetName(swigCPtr);
    return ret;
  }

  public static bool IsSameType(AsyncMethodInterface method) {
    bool ret = PlaygroundPINVOKE.FirstPartyGetUserPresence_IsSameType(AsyncMethodInterface.getCPtr(method));
    if (PlaygroundPINVOKE.SWIGPendingException.Pending) throw PlaygroundPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static FirstPartyGetUserPresence DynamicCast(AsyncMethodInterface method) {
    IntPtr cPtr = PlaygroundPINVOKE.FirstPartyGetUserPresence_DynamicCast(AsyncMethodInterface.getCPtr(method));
    // A zero result means another type and gives null. Otherwise the wrapper does not own the
    // native object, so its Dispose skips the delete.
    FirstPartyGetUserPresence ret = (cPtr == IntPtr.Zero) ? null : new FirstPartyGetUserPresence(cPtr, false);
    if (PlaygroundPINVOKE.SWIGPendingException.Pending) throw PlaygroundPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public StringVector profileIds {
    set {
      // The setter passes the handle of the given StringVector, so a null value reaches the native
      // setter as a zero pointer.
      PlaygroundPINVOKE.FirstPartyGetUserPresence_profileIds_set(swigCPtr, StringVector.getCPtr(value));
    } 
    get {
      IntPtr cPtr = PlaygroundPINVOKE.FirstPartyGetUserPresence_profileIds_get(swigCPtr);
      // A zero pointer yields null. Any other pointer is wrapped with ownership set to false.
      StringVector ret = (cPtr == IntPtr.Zero) ? null : new StringVector(cPtr, false);
      return ret;
    } 
  }

}

}
