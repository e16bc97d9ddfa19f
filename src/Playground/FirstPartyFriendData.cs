/*
 * Wraps a native friend record through a handle. The public constructors create a native object
 * that this wrapper owns, while the internal one adopts a pointer with whatever ownership the
 * caller states. The getters and the setter pass the handle to PlaygroundPINVOKE. Dispose, called
 * directly or by the finalizer, deletes the native object only when this wrapper owns it.
 */
namespace Playground {

using System;
using System.Runtime.InteropServices;

public class FirstPartyFriendData : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal FirstPartyFriendData(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  public FirstPartyFriendData() : this(PlaygroundPINVOKE.new_FirstPartyFriendData__SWIG_0(), true) {
  }

  public FirstPartyFriendData(Profile profile, bool isFriend) : this(PlaygroundPINVOKE.new_FirstPartyFriendData__SWIG_1(Profile.getCPtr(profile), isFriend), true) {
    if (PlaygroundPINVOKE.SWIGPendingException.Pending) throw PlaygroundPINVOKE.SWIGPendingException.Retrieve();
  }

  internal static HandleRef getCPtr(FirstPartyFriendData obj) {
    // A null wrapper maps to a zero handle, so the native call receives a null pointer instead of
    // this line throwing a NullReferenceException.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~FirstPartyFriendData() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          // Ownership is cleared before the delete and the handle is zeroed after it, so a
          // repeated Dispose deletes nothing.
          swigCMemOwn = false;
          PlaygroundPINVOKE.delete_FirstPartyFriendData(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public string GetUsername() {
    string ret = PlaygroundPINVOKE.FirstPartyFriendData_GetUsername(swigCPtr);
    return ret;
  }

  public string GetAccountName() {
    string ret = PlaygroundPINVOKE.FirstPartyFriendData_GetAccountName(swigCPtr);
    return ret;
  }

  public AccountType GetAccountType() {
    AccountType ret = (AccountType)PlaygroundPINVOKE.FirstPartyFriendData_GetAccountType(swigCPtr);
    return ret;
  }

  public bool IsFriend() {
    bool ret = PlaygroundPINVOKE.FirstPartyFriendData_IsFriend(swigCPtr);
    return ret;
  }

  public void SetIsFriend(bool isFriend) {
    PlaygroundPINVOKE.FirstPartyFriendData_SetIsFriend(swigCPtr, isFriend);
  }

  public Profile GetProfile() {
    // The Profile wrapper is created with ownership false, so it is not marked as the owner of the
    // native profile.
    Profile ret = new Profile(PlaygroundPINVOKE.FirstPartyFriendData_GetProfile(swigCPtr), false);
    return ret;
  }

  public int GetGroupId() {
    int ret = PlaygroundPINVOKE.FirstPartyFriendData_GetGroupId(swigCPtr);
    return ret;
  }

}

}
