/*
 * Wraps a native record with getters for a space id, game, profile id, elapsed time, last meeting
 * date, meeting duration, occurrence count and group id, plus setters for the last two. Every call
 * forwards the held pointer to PlaygroundPINVOKE; only the constructor that takes a user space and
 * profile id checks for a pending native exception.
 */
namespace Playground {

using System;
using System.Runtime.InteropServices;

public class RecentlyMetData : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal RecentlyMetData(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  public RecentlyMetData() : this(PlaygroundPINVOKE.new_RecentlyMetData__SWIG_0(), true) {
  }

  /// <summary>
  /// Guid here is this namespace's wrapper type, since System.Guid has no getCPtr; null arguments
  /// become zero pointers.
  /// </summary>
  public RecentlyMetData(UserSpace userSpace, Guid profileId) : this(PlaygroundPINVOKE.new_RecentlyMetData__SWIG_1(UserSpace.getCPtr(userSpace), Guid.getCPtr(profileId)), true) {
    if (PlaygroundPINVOKE.SWIGPendingException.Pending) throw PlaygroundPINVOKE.SWIGPendingException.Retrieve();
  }

  internal static HandleRef getCPtr(RecentlyMetData obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~RecentlyMetData() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          PlaygroundPINVOKE.delete_RecentlyMetData(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public string GetSpaceId() {
    string ret = PlaygroundPINVOKE.RecentlyMetData_GetSpaceId(swigCPtr);
    return ret;
  }

  public string GetGame() {
    string ret = PlaygroundPINVOKE.RecentlyMetData_GetGame(swigCPtr);
    return ret;
  }

  public Guid GetProfileId() {
    // The returned Guid is built with ownership false, so disposing it never deletes the native
    // value.
    Guid ret = new Guid(PlaygroundPINVOKE.RecentlyMetData_GetProfileId(swigCPtr), false);
    return ret;
  }

  public DateRange GetElapsedTimeSinceLastMeeting() {
    // Unlike the Guid and DateTime getters, this DateRange is built with ownership true, so its
    // wrapper deletes the native value when disposed.
    DateRange ret = new DateRange(PlaygroundPINVOKE.RecentlyMetData_GetElapsedTimeSinceLastMeeting(swigCPtr), true);
    return ret;
  }

  public DateTime GetLastMeetingDate() {
    DateTime ret = new DateTime(PlaygroundPINVOKE.RecentlyMetData_GetLastMeetingDate(swigCPtr), false);
    return ret;
  }

  public uint GetMeetingDuration() {
    uint ret = PlaygroundPINVOKE.RecentlyMetData_GetMeetingDuration(swigCPtr);
    return ret;
  }

  public uint GetOccurences() {
    uint ret = PlaygroundPINVOKE.RecentlyMetData_GetOccurences(swigCPtr);
    return ret;
  }

  public int GetGroupId() {
    int ret = PlaygroundPINVOKE.RecentlyMetData_GetGroupId(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Setters change the native record in place, and no pending exception is checked here.
  /// </summary>
  public void SetOccurences(uint occurences) {
    PlaygroundPINVOKE.RecentlyMetData_SetOccurences(swigCPtr, occurences);
  }

  public void SetGroupId(int groupId) {
    PlaygroundPINVOKE.RecentlyMetData_SetGroupId(swigCPtr, groupId);
  }

}

}
