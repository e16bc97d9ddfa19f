/*
 * Drives the splash step of the game flow. On start it plays the start sound and sets the sound
 * context; while enabled it owns a NetworkInitializer and listens to its status updates. A SUCCESS
 * status tears down the initializer, creates the mobile notification scheduler once and completes
 * the step. Any other status is logged and reported as a step failure, with a localized message
 * built from the status, build version and region.
 */
using System;
using Assets.Scripts.Mono.Flow.Common;
using Assets.Scripts.Localization;
using UnityEngine;

namespace Assets.Scripts.Mono.Menus
{
    public class SplashUIManager : GameFlowStep
    {
        #region Serialized fields

        [SerializeField] private MobileNotificationScheduler _mobileNotificationSchedulerPrefab;

        #endregion

        #region Private fields

        private NetworkInitializer _networkInitializer;
        private MobileNotificationScheduler _notificationScheduler;

        #endregion

        #region MonoBehaviour

        void Start()
        {
            SoundManager.Instance.PlaySound(GameSound.MainMenuApplicationStart);
            SoundManager.Instance.SetContextState(ContextState.ApplicationStart);
            SoundManager.Instance.SetInitalValues();
        }

        void OnEnable()
        {
            // The initializer is created lazily; OnDisable destroys it and clears the field, so
            // each enable after a disable gets a fresh one with a single subscription.
            if (_networkInitializer == null)
            {
                _networkInitializer = gameObject.AddComponent<NetworkInitializer>();
            }

            _networkInitializer.StatusUpdated += NetworkStatusUpdatedHandler;
        }

        #endregion

        public override void OnFailure()
        {
            // Destroying the scheduler's GameObject makes Unity's null check on the field return
            // true, so a later success instantiates a new scheduler.
            if (_notificationScheduler != null)
            {
                Destroy(_notificationScheduler.gameObject);            
            }
        }

        void OnDisable()
        {
            if (_networkInitializer != null)
            {
                // The handler is removed before the component is destroyed, so no status update
                // reaches this step after it is disabled.
                _networkInitializer.StatusUpdated -= NetworkStatusUpdatedHandler;
                Destroy(_networkInitializer);
            }
            _networkInitializer = null;
        }

        void NetworkStatusUpdatedHandler(object sender, EventArgs args)
        {
            var status = _networkInitializer.Status;
            // Only SUCCESS completes the step; every other status value leads to a failure notice.
            if (status == MetadataRequestStatus.SUCCESS)
            {
                GracefulStepComplete();
            }
            else
            {
                Debug.LogErrorFormat("NetworkStatusUpdatedHandler - Status = {0}", status.ToString());
                NotifyStepFailure(Strings.GetMetadataRequestStatusLocErrorMessage(status, BuildInfo.VERSION, BuildInfo.REGION), null);
            }
        }

        private void GracefulStepComplete()
        {
            // Unsubscribe from NetworkInitializer event
            _networkInitializer.StatusUpdated -= NetworkStatusUpdatedHandler;
            // Destroy it
            Destroy(_networkInitializer);

            // The scheduler is only instantiated when none exists, so a repeated success reuses
            // the existing one.
            if (_notificationScheduler == null)
            {
                // Instantiate mobile notification scheduler
                _notificationScheduler = Instantiate(_mobileNotificationSchedulerPrefab);
            }

            // Notify step complete
            NotifyStepComplete();
        }
    }
}
