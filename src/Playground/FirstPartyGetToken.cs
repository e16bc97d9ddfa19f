/*
 * Describes a native asynchronous request, derived from AsyncMethodBaseString, for obtaining a
 * token. It is configured by a force-refresh flag, an environment and a locale. The constructor
 * and properties write these settings straight to the native object, and each getter reads the
 * native value back because there are no managed backing fields. IsSameType and DynamicCast
 * inspect a generic AsyncMethodInterface. Dispose releases the native request when owned and then
 * calls the base.
 */
namespace Playground {

using System;
using System.Runtime.InteropServices;

public class FirstPartyGetToken : AsyncMethodBaseString {
  private HandleRef swigCPtr;

  internal FirstPartyGetToken(IntPtr cPtr, bool cMemoryOwn) : base(PlaygroundPINVOKE.FirstPartyGetToken_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  public FirstPartyGetToken() : this(PlaygroundPINVOKE.new_FirstPartyGetToken__SWIG_0(), true) {
  }

  /// <summary>
  /// The environment enum crosses the boundary as its int value. Any pending exception from
  /// converting the locale string is rethrown once construction finishes.
  /// </summary>
  public FirstPartyGetToken(bool forceRefresh, FirstPartyEnvironment environment, string locale) : this(PlaygroundPINVOKE.new_FirstPartyGetToken__SWIG_1(forceRefresh, (int)environment, locale), true) {
    if (PlaygroundPINVOKE.SWIGPendingException.Pending) throw PlaygroundPINVOKE.SWIGPendingException.Retrieve();
  }

  internal static HandleRef getCPtr(FirstPartyGetToken obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~FirstPartyGetToken() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          PlaygroundPINVOKE.delete_FirstPartyGetToken(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override string GetName() {
    string ret = PlaygroundPINVOKE.FirstPartyGetToken_GetName(swigCPtr);
    return ret;
  }

  public static bool IsSameType(AsyncMethodInterface method) {
    bool ret = PlaygroundPINVOKE.FirstPartyGetToken_IsSameType(AsyncMethodInterface.getCPtr(method));
    if (PlaygroundPINVOKE.SWIGPendingException.Pending) throw PlaygroundPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static FirstPartyGetToken DynamicCast(AsyncMethodInterface method) {
    IntPtr cPtr = PlaygroundPINVOKE.FirstPartyGetToken_DynamicCast(AsyncMethodInterface.getCPtr(method));
    // Returns null when the method is of a different type. A match yields a non-owning wrapper
    // whose Dispose skips the native delete.
    FirstPartyGetToken ret = (cPtr == IntPtr.Zero) ? null : new FirstPartyGetToken(cPtr, false);
    if (PlaygroundPINVOKE.SWIGPendingException.Pending) throw PlaygroundPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public FirstPartyEnvironment m_environment {
    set {
      // The value is stored as an int and the getter casts it back, so an int with no named
      // FirstPartyEnvironment member returns as that raw value.
      PlaygroundPINVOKE.FirstPartyGetToken_m_environment_set(swigCPtr, (int)value);
    } 
    get {
      FirstPartyEnvironment ret = (FirstPartyEnvironment)PlaygroundPINVOKE.FirstPartyGetToken_m_environment_get(swigCPtr);
      return ret;
    } 
  }

  public bool forceRefresh {
    set {
      PlaygroundPINVOKE.FirstPartyGetToken_forceRefresh_set(swigCPtr, value);
    } 
    get {
      bool ret = PlaygroundPINVOKE.FirstPartyGetToken_forceRefresh_get(swigCPtr);
      return ret;
    } 
  }

  public string m_locale {
    set {
      PlaygroundPINVOKE.FirstPartyGetToken_m_locale_set(swigCPtr, value);
      // Unlike the bool and enum properties, the string accessors check for and rethrow a pending
      // native exception after each call.
      if (PlaygroundPINVOKE.SWIGPendingException.Pending) throw PlaygroundPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      string ret = PlaygroundPINVOKE.FirstPartyGetToken_m_locale_get(swigCPtr);
      if (PlaygroundPINVOKE.SWIGPendingException.Pending) throw PlaygroundPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

}

}
