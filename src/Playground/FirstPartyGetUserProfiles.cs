/*
 * Describes a native asynchronous request, derived from AsyncMethodBaseUsersProfiles, that fetches
 * user profiles for a StringVector of profile ids. The ids are set in the constructor and exposed
 * through profileIds, which reads and writes the native object directly. IsSameType and
 * DynamicCast recognise or convert a generic AsyncMethodInterface. Dispose deletes the native
 * request only when this wrapper owns it, then disposes the base.
 */
namespace Playground {

using System;
using System.Runtime.InteropServices;

public class FirstPartyGetUserProfiles : AsyncMethodBaseUsersProfiles {
  private HandleRef swigCPtr;

  internal FirstPartyGetUserProfiles(IntPtr cPtr, bool cMemoryOwn) : base(PlaygroundPINVOKE.FirstPartyGetUserProfiles_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  public FirstPartyGetUserProfiles() : this(PlaygroundPINVOKE.new_FirstPartyGetUserProfiles__SWIG_0(), true) {
  }

  /// <summary>
  /// getCPtr turns a null list into a zero handle. A pending exception from the native constructor
  /// is rethrown once the object exists.
  /// </summary>
  public FirstPartyGetUserProfiles(StringVector profilesIds) : this(PlaygroundPINVOKE.new_FirstPartyGetUserProfiles__SWIG_1(StringVector.getCPtr(profilesIds)), true) {
    if (PlaygroundPINVOKE.SWIGPendingException.Pending) throw PlaygroundPINVOKE.SWIGPendingException.Retrieve();
  }

  internal static HandleRef getCPtr(FirstPartyGetUserProfiles obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~FirstPartyGetUserProfiles() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          PlaygroundPINVOKE.delete_FirstPartyGetUserProfiles(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override string GetName() {
    string ret = PlaygroundPINVOKE.FirstPartyGetUserProfiles_GetName(swigCPtr);
    return ret;
  }

  public static bool IsSameType(AsyncMethodInterface method) {
    bool ret = PlaygroundPINVOKE.FirstPartyGetUserProfiles_IsSameType(AsyncMethodInterface.getCPtr(method));
    if (PlaygroundPINVOKE.SWIGPendingException.Pending) throw PlaygroundPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static FirstPartyGetUserProfiles DynamicCast(AsyncMethodInterface method) {
    IntPtr cPtr = PlaygroundPINVOKE.FirstPartyGetUserProfiles_DynamicCast(AsyncMethodInterface.getCPtr(method));
    // No match returns null. A match returns a wrapper built with ownership false, so disposing it
    // never calls delete_FirstPartyGetUserProfiles.
    FirstPartyGetUserProfiles ret = (cPtr == IntPtr.Zero) ? null : new FirstPartyGetUserProfiles(cPtr, false);
    if (PlaygroundPINVOKE.SWIGPendingException.Pending) throw PlaygroundPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public StringVector profileIds {
    set {
      // Only the vector's handle is sent, and a null vector becomes a zero pointer.
      PlaygroundPINVOKE.FirstPartyGetUserProfiles_profileIds_set(swigCPtr, StringVector.getCPtr(value));
    } 
    get {
      IntPtr cPtr = PlaygroundPINVOKE.FirstPartyGetUserProfiles_profileIds_get(swigCPtr);
      // The result is null for a zero pointer. Otherwise it is a StringVector wrapper that is not
      // marked as the owner of the native list.
      StringVector ret = (cPtr == IntPtr.Zero) ? null : new StringVector(cPtr, false);
      return ret;
    } 
  }

}

}
