/*
 * Holds a native game configuration: application id, build id, country, language, game-start event
 * version and skin settings. Constructors accept the application id either as a Guid wrapper or as
 * a string, with the game-start version optional, and each rethrows any error the native call
 * recorded. Setters likewise check for a pending native exception, while getters read values
 * straight back. As the root of its own wrapper chain, it stores the ownership flag itself, and
 * its Dispose calls no base.
 */
using System;
using System.Runtime.InteropServices;

namespace Playground {
  public class GameConfig : IDisposable {
    private HandleRef swigCPtr;
    /// <summary>
    /// True when this wrapper must delete the native object on Dispose; protected so subclasses can
    /// read and clear it.
    /// </summary>
    protected bool swigCMemOwn;

    internal GameConfig(IntPtr cPtr, bool cMemoryOwn) {
      swigCMemOwn = cMemoryOwn;
      swigCPtr = new HandleRef(this, cPtr);
    }

    public GameConfig(Guid applicationId, string buildId, string gameStartEventGameVersion) : this(PlaygroundPINVOKE.new_GameConfig__SWIG_0(Guid.getCPtr(applicationId), buildId, gameStartEventGameVersion), true) {
      if (PlaygroundPINVOKE.SWIGPendingException.Pending)
        throw PlaygroundPINVOKE.SWIGPendingException.Retrieve();
    }

    public GameConfig(Guid applicationId, string buildId) : this(PlaygroundPINVOKE.new_GameConfig__SWIG_1(Guid.getCPtr(applicationId), buildId), true) {
      if (PlaygroundPINVOKE.SWIGPendingException.Pending)
        throw PlaygroundPINVOKE.SWIGPendingException.Retrieve();
    }

    /// <summary>
    /// String form of the application id; if the native side rejects it, the recorded error is
    /// thrown here once the native call returns.
    /// </summary>
    public GameConfig(string applicationId, string buildId, string gameStartEventGameVersion) : this(PlaygroundPINVOKE.new_GameConfig__SWIG_2(applicationId, buildId, gameStartEventGameVersion), true) {
      if (PlaygroundPINVOKE.SWIGPendingException.Pending)
        throw PlaygroundPINVOKE.SWIGPendingException.Retrieve();
    }

    public GameConfig(string applicationId, string buildId) : this(PlaygroundPINVOKE.new_GameConfig__SWIG_3(applicationId, buildId), true) {
      if (PlaygroundPINVOKE.SWIGPendingException.Pending)
        throw PlaygroundPINVOKE.SWIGPendingException.Retrieve();
    }

    internal static HandleRef getCPtr(GameConfig obj) {
      return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
    }

    ~GameConfig() {
      Dispose();
    }

    /// <summary>
    /// Virtual so subclass wrappers can release their own pointer first and then call this; the
    /// lock keeps two threads from deleting the same native object.
    /// </summary>
    public virtual void Dispose() {
      lock(this) {
        if(swigCPtr.Handle != IntPtr.Zero) {
          if(swigCMemOwn) {
            swigCMemOwn = false;
            PlaygroundPINVOKE.delete_GameConfig(swigCPtr);
          }
          swigCPtr = new HandleRef(null, IntPtr.Zero);
        }
        GC.SuppressFinalize(this);
      }
    }

    public void SetApplicationId(Guid application) {
      PlaygroundPINVOKE.GameConfig_SetApplicationId(swigCPtr, Guid.getCPtr(application));
      if (PlaygroundPINVOKE.SWIGPendingException.Pending)
        throw PlaygroundPINVOKE.SWIGPendingException.Retrieve();
    }

    public Guid GetApplicationId() {
      // The Guid wrapper is created without ownership, so disposing it leaves the native id alone.
      Guid ret = new Guid(PlaygroundPINVOKE.GameConfig_GetApplicationId(swigCPtr), false);
      return ret;
    }

    public void SetBuildId(string buildId) {
      PlaygroundPINVOKE.GameConfig_SetBuildId(swigCPtr, buildId);
      if (PlaygroundPINVOKE.SWIGPendingException.Pending)
        throw PlaygroundPINVOKE.SWIGPendingException.Retrieve();
    }

    public string GetBuildId() {
      string ret = PlaygroundPINVOKE.GameConfig_GetBuildId(swigCPtr);
      return ret;
    }

    public void SetCountry(string country) {
      PlaygroundPINVOKE.GameConfig_SetCountry(swigCPtr, country);
      if (PlaygroundPINVOKE.SWIGPendingException.Pending)
        throw PlaygroundPINVOKE.SWIGPendingException.Retrieve();
    }

    public string GetCountry() {
      string ret = PlaygroundPINVOKE.GameConfig_GetCountry(swigCPtr);
      return ret;
    }

    public void SetLanguage(string language) {
      PlaygroundPINVOKE.GameConfig_SetLanguage(swigCPtr, language);
      if (PlaygroundPINVOKE.SWIGPendingException.Pending)
        throw PlaygroundPINVOKE.SWIGPendingException.Retrieve();
    }

    public string GetLanguage() {
      string ret = PlaygroundPINVOKE.GameConfig_GetLanguage(swigCPtr);
      return ret;
    }

    public string GetGameStartEventGameVersion() {
      string ret = PlaygroundPINVOKE.GameConfig_GetGameStartEventGameVersion(swigCPtr);
      return ret;
    }

    public SkinConfig GetSkinConfig() {
      // The SkinConfig wrapper does not own its native object, so disposing it never deletes this
      // configuration's skin settings.
      SkinConfig ret = new SkinConfig(PlaygroundPINVOKE.GameConfig_GetSkinConfig(swigCPtr), false);
      return ret;
    }
  }
}
