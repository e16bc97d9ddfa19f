/*
 * Wraps a native display event that carries an account type, exposing that type as a read-write
 * property and offering a clone operation. Release follows the same chain as the other wrappers:
 * delete this native object if owned, then call the base Dispose.
 */
using System;
using System.Runtime.InteropServices;

namespace Playground {
  public class ImportWithFirstPartyEvent : DisplayEvent {
    private HandleRef swigCPtr;

    internal ImportWithFirstPartyEvent(IntPtr cPtr, bool cMemoryOwn) : base(PlaygroundPINVOKE.ImportWithFirstPartyEvent_SWIGUpcast(cPtr), cMemoryOwn) {
      swigCPtr = new HandleRef(this, cPtr);
    }

    /// <summary>
    /// The enum crosses to native code as its int value; the m_accountType property converts the
    /// same way in both directions.
    /// </summary>
    public ImportWithFirstPartyEvent(AccountType accountType) : this(PlaygroundPINVOKE.new_ImportWithFirstPartyEvent((int)accountType), true) {
    }

    internal static HandleRef getCPtr(ImportWithFirstPartyEvent obj) {
      return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
    }

    ~ImportWithFirstPartyEvent() {
      Dispose();
    }

    public override void Dispose() {
      lock(this) {
        if(swigCPtr.Handle != IntPtr.Zero) {
          if(swigCMemOwn) {
            swigCMemOwn = false;
            PlaygroundPINVOKE.delete_ImportWithFirstPartyEvent(swigCPtr);
          }
          swigCPtr = new HandleRef(null, IntPtr.Zero);
        }
        GC.SuppressFinalize(this);
        base.Dispose();
      }
    }

    public override DisplayEvent CreateClone() {
      IntPtr cPtr = PlaygroundPINVOKE.ImportWithFirstPartyEvent_CreateClone(swigCPtr);
      // A zero pointer gives null; otherwise the clone is wrapped as a plain DisplayEvent without
      // ownership, so disposing the result does not delete the native clone.
      DisplayEvent ret = (cPtr == IntPtr.Zero) ? null : new DisplayEvent(cPtr, false);
      return ret;
    }

    public AccountType m_accountType {
      set {
        PlaygroundPINVOKE.ImportWithFirstPartyEvent_m_accountType_set(swigCPtr, (int)value);
      } 
      get {
        AccountType ret = (AccountType)PlaygroundPINVOKE.ImportWithFirstPartyEvent_m_accountType_get(swigCPtr);
        return ret;
      } 
    }

  }
}
