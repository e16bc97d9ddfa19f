/*
 * Describes a native asynchronous login request, derived from AsyncMethodBaseExternalAccountInfo.
 * It is configured by an environment, a flag for signing in another user and a locale. Each
 * setting lives on the native object, and the properties read or write it there directly.
 * IsSameType and DynamicCast work from a generic AsyncMethodInterface handle. Dispose deletes the
 * native request only when this wrapper owns it, then defers to the base.
 */
namespace Playground {

using System;
using System.Runtime.InteropServices;

public class FirstPartyLogin : AsyncMethodBaseExternalAccountInfo {
  private HandleRef swigCPtr;

  /// <summary>
  /// The base receives an upcast pointer while this class keeps the derived pointer, so each level
  /// passes its own address to its own native calls.
  /// </summary>
  internal FirstPartyLogin(IntPtr cPtr, bool cMemoryOwn) : base(PlaygroundPINVOKE.FirstPartyLogin_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  public FirstPartyLogin() : this(PlaygroundPINVOKE.new_FirstPartyLogin__SWIG_0(), true) {
  }

  /// <summary>
  /// The enum is sent as its int value. A pending exception from marshalling the locale is rethrown
  /// once construction finishes.
  /// </summary>
  public FirstPartyLogin(FirstPartyEnvironment environment, bool signInAnotherUser, string locale) : this(PlaygroundPINVOKE.new_FirstPartyLogin__SWIG_1((int)environment, signInAnotherUser, locale), true) {
    if (PlaygroundPINVOKE.SWIGPendingException.Pending) throw PlaygroundPINVOKE.SWIGPendingException.Retrieve();
  }

  internal static HandleRef getCPtr(FirstPartyLogin obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~FirstPartyLogin() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          PlaygroundPINVOKE.delete_FirstPartyLogin(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override string GetName() {
    string ret = PlaygroundPINVOKE.FirstPartyLogin_GetName(swigCPtr);
    return ret;
  }

  public static bool IsSameType(AsyncMethodInterface method) {
    bool ret = PlaygroundPINVOKE.FirstPartyLogin_IsSameType(AsyncMethodInterface.getCPtr(method));
    if (PlaygroundPINVOKE.SWIGPendingException.Pending) throw PlaygroundPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static FirstPartyLogin DynamicCast(AsyncMethodInterface method) {
    IntPtr cPtr = PlaygroundPINVOKE.FirstPartyLogin_DynamicCast(AsyncMethodInterface.getCPtr(method));
    // No match gives null. A match yields a wrapper with ownership false, so disposing it skips
    // delete_FirstPartyLogin.
    FirstPartyLogin ret = (cPtr == IntPtr.Zero) ? null : new FirstPartyLogin(cPtr, false);
    if (PlaygroundPINVOKE.SWIGPendingException.Pending) throw PlaygroundPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public FirstPartyEnvironment environment {
    set {
      PlaygroundPINVOKE.FirstPartyLogin_environment_set(swigCPtr, (int)value);
    } 
    get {
      FirstPartyEnvironment ret = (FirstPartyEnvironment)PlaygroundPINVOKE.FirstPartyLogin_environment_get(swigCPtr);
      return ret;
    } 
  }

  public bool signInAnotherUser {
    set {
      PlaygroundPINVOKE.FirstPartyLogin_signInAnotherUser_set(swigCPtr, value);
    } 
    get {
      bool ret = PlaygroundPINVOKE.FirstPartyLogin_signInAnotherUser_get(swigCPtr);
      return ret;
    } 
  }

  public string locale {
    set {
      PlaygroundPINVOKE.FirstPartyLogin_locale_set(swigCPtr, value);
      // Only the locale accessors check for a pending native exception; the enum and bool
      // accessors return without checking.
      if (PlaygroundPINVOKE.SWIGPendingException.Pending) throw PlaygroundPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      string ret = PlaygroundPINVOKE.FirstPartyLogin_locale_get(swigCPtr);
      if (PlaygroundPINVOKE.SWIGPendingException.Pending) throw PlaygroundPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

}

}
