using Assets.Scripts.Localization;
using Assets.Scripts.Mono.Flow.Common;
using Assets.Scripts.NetworkClasses;
using UnityEngine;

namespace Assets.Scripts.Mono.Menus
{
    /// <summary>
    /// Opens the player's profile session on the game server; once logged in, starts the analytics
    /// session and the dynamic store.
    /// </summary>
    public class LoginStep : GameFlowStep
    {
        [SerializeField]
        private ELoginType _loginType = ELoginType.Guest;

        void OnEnable()
        {
            Menu.ClientProfileSession.Open(_loginType, LoginCompletedHandler);
        }

        private void LoginCompletedHandler(object sender, NodeProfileEventArgs args)
        {
            if (args.success)
            {
                FlurryTrackingManager.LoginCompletedHandler();
                OnlineServiceLocator.RegisterOnlineService(OnlineServiceKey.DS, new DynamicStore(Menu.ClientProfileSession.Profile));
                NotifyStepComplete();
            }
            else
            {
                NotifyStepFailure(Strings.Get(StringID.ERROR_MSG_PROFILE_SERVER_DOWN), args.exception);
            }
        }
    }
}
