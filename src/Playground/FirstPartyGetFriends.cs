/*
 * Describes a native asynchronous request, derived from AsyncMethodBaseUsersProfiles, that fetches
 * friends for one profile id. The wrapper keeps its own native pointer and gives an upcast pointer
 * to the base. The profileId property reads and writes the id directly on the native object. The
 * static IsSameType and DynamicCast helpers test or convert a generic AsyncMethodInterface handle
 * into this type. Dispose frees the native request when owned, then hands over to the base.
 */
namespace Playground {

using System;
using System.Runtime.InteropServices;

public class FirstPartyGetFriends : AsyncMethodBaseUsersProfiles {
  private HandleRef swigCPtr;

  internal FirstPartyGetFriends(IntPtr cPtr, bool cMemoryOwn) : base(PlaygroundPINVOKE.FirstPartyGetFriends_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  public FirstPartyGetFriends() : this(PlaygroundPINVOKE.new_FirstPartyGetFriends__SWIG_0(), true) {
  }

  public FirstPartyGetFriends(string profilesId) : this(PlaygroundPINVOKE.new_FirstPartyGetFriends__SWIG_1(profilesId), true) {
    // The string argument is marshalled to native code, and any exception left pending by that
    // call is rethrown here instead of being lost.
    if (PlaygroundPINVOKE.SWIGPendingException.Pending) throw PlaygroundPINVOKE.SWIGPendingException.Retrieve();
  }

  internal static HandleRef getCPtr(FirstPartyGetFriends obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~FirstPartyGetFriends() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          PlaygroundPINVOKE.delete_FirstPartyGetFriends(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override string GetName() {
    string ret = PlaygroundPINVOKE.FirstPartyGetFriends_GetName(swigCPtr);
    return ret;
  }

  public static bool IsSameType(AsyncMethodInterface method) {
    bool ret = PlaygroundPINVOKE.FirstPartyGetFriends_IsSameType(AsyncMethodInterface.getCPtr(method));
    if (PlaygroundPINVOKE.SWIGPendingException.Pending) throw PlaygroundPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static FirstPartyGetFriends DynamicCast(AsyncMethodInterface method) {
    IntPtr cPtr = PlaygroundPINVOKE.FirstPartyGetFriends_DynamicCast(AsyncMethodInterface.getCPtr(method));
    // A zero pointer means the method is not of this type, so null is returned. Otherwise the
    // wrapper is created without ownership, so its Dispose skips delete_FirstPartyGetFriends.
    FirstPartyGetFriends ret = (cPtr == IntPtr.Zero) ? null : new FirstPartyGetFriends(cPtr, false);
    if (PlaygroundPINVOKE.SWIGPendingException.Pending) throw PlaygroundPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public string profileId {
    set {
      PlaygroundPINVOKE.FirstPartyGetFriends_profileId_set(swigCPtr, value);
      // The setter also checks for a pending native exception, because a string marshalling step
      // can leave one.
      if (PlaygroundPINVOKE.SWIGPendingException.Pending) throw PlaygroundPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      string ret = PlaygroundPINVOKE.FirstPartyGetFriends_profileId_get(swigCPtr);
      if (PlaygroundPINVOKE.SWIGPendingException.Pending) throw PlaygroundPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

}

}
