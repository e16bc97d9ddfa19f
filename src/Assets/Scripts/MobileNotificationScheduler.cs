/*
 * Schedules local notifications each time the app is paused and cancels all of them on resume,
 * through MsdkHandler. On pause it fixes a trigger time at NotificationHourTrigger on the current
 * day. If the "HasAcceptedOther" flag is set, it schedules recall messages 3, 7 and 20 days after
 * that time. If a profile has arrived and "HasAcceptedDailyQuest" is set, it also schedules daily
 * quest reminders for up to the next two days. The profile comes from the session's ready and
 * disconnect events, and the ready handler also passes it to the NotificationConfig clone created
 * in OnEnable.
 */
using UnityEngine;
using System;
using Assets.Scripts.Localization;
using Assets.Scripts.Mono;
using Assets.Scripts.NetworkClasses;
using Random = System.Random;

namespace Assets.Scripts
{
    /// <summary>
    /// Schedules local mobile notifications (recalls and daily quest reminders)
    /// when the application is paused, and cancels them when it resumes.
    /// </summary>
    internal class MobileNotificationScheduler : MonoBehaviour
    {
        #region Fields

        /// <summary>
        /// Day offsets passed to ScheduleNotificationInDays, where 0 means the trigger hour of the
        /// day of the pause.
        /// </summary>
        private const int Today = 0;
        private const int Tomorrow = 1;
        /// <summary>
        /// Hour added to midnight to get the firing time of every non-test notification; for
        /// example, 12 gives noon.
        /// </summary>
        public int NotificationHourTrigger;
        public string NotificationTitle = string.Empty;
        public NotificationConfig NotifcationConfigPrefab;

        private MsdkHandler _msdk;
        /// <summary>
        /// Midnight of the pause day plus NotificationHourTrigger; every day offset is counted from
        /// this time.
        /// </summary>
        private DateTime _todayTriggerDate;
        private NodeProfile _profile;
        private NotificationConfig _notificationConfig;
        private Random _rng;

        #endregion

        #region Mono

        void Awake()
        {
            // Keeps this object across scene loads, so pause events and the session subscriptions
            // made in Start still reach it after a scene change.
            DontDestroyOnLoad(gameObject);
            _msdk = MsdkHandler.Instance;
            _rng = new Random();
        }

        void Start()
        {
            // The profile is known only through these events, so daily quest reminders are skipped
            // on any pause before ProfileReady.
            Menu.ClientProfileSession.ProfileReady += OnProfileReady;
            Menu.ClientProfileSession.ProfileDisconnected += OnProfileDisconnected;
        }

        public void OnEnable()
        {
            // A fresh clone is made on each enable and destroyed in OnDisable; OnProfileReady
            // hands the profile to whichever clone is current.
            _notificationConfig = Instantiate(NotifcationConfigPrefab);
        }

        public void OnDisable()
        {
            if (_notificationConfig != null)
                Destroy(_notificationConfig.gameObject);
        }

        void OnApplicationPause(bool applicationIsLosingFocus)
        {
            // Unity passes true when the app goes to the background and false when it comes back.
            if (applicationIsLosingFocus)
                ApplicationLoseFocus();
            else
                ApplicationGainFocus();
        }

        #endregion

        #region API
        private void ApplicationGainFocus()
        {
            Debug.Log("[Notification] Application gain focus - BEGIN");
            // Clears everything scheduled at the last pause, so nothing fires while the app is in
            // use; the next pause schedules a new set.
            _msdk.CancelAllLocalNotifications();
            Debug.Log("[Notification] Application gain focus - END");
        }

        private void ApplicationLoseFocus()
        {
            Debug.Log("[Notification] Application lose focus - BEGIN");

            // Taken at each pause, so a session that runs past midnight counts from the pause day.
            _todayTriggerDate = DateTime.Today.AddHours(NotificationHourTrigger);

            // Needs no profile, because NotificationConfig reads its flags from the local file it
            // loaded at start.
            ScheduleRecallNotifications();

            if (_profile != null)
                ScheduleDailyQuestsNotifications();

            Debug.Log("[Notification] Application lose focus - END");
        }

        #endregion

        private void ScheduleDailyQuestsNotifications()
        {
            string notificationType = "HasAcceptedDailyQuest";
            // A flag that is false or absent makes HasAcceptedNotification return false, and
            // nothing is scheduled.
            if (!_notificationConfig.HasAcceptedNotification(notificationType))
                return;


            // Schedule notification starting by today if quest_day is completed and today's trigger
            // hour is still ahead, otherwise tomorrow.
            int initDay = _profile.IsCurrentQuestDayCompleted && DateTime.Now < _todayTriggerDate ? Today : Tomorrow;

            // Max 3 days of recalls - It does not matter if quests are completed or not.
            for (int i = initDay; i < 3; ++i)
            {
                // With trigger hour 12, a pause at 09:00 with the quest day completed gives i = 0,
                // 1, 2, which is three reminders. Any other case gives i = 1, 2, which is two. A
                // new random message is drawn for each day.
                string message = SelectRandomDailyQuestMessage();
                ScheduleNotificationInDays(message, i);
            }
        }

        private void ScheduleRecallNotifications()
        {
            string notificationType = "HasAcceptedOther";
            if (!_notificationConfig.HasAcceptedNotification(notificationType))
                return;


            // Index 0, 1 and 2 of RecallMessages go with days 3, 7 and 20, so the array order must
            // match these offsets.
            ScheduleNotificationInDays(NotificationMessages.RecallMessages[0], 3);
            ScheduleNotificationInDays(NotificationMessages.RecallMessages[1], 7);
            ScheduleNotificationInDays(NotificationMessages.RecallMessages[2], 20);
        }

        private string SelectRandomDailyQuestMessage()
        {
            // Next(n) returns 0 to n-1, so any of the seven messages can be picked, and the same
            // one can repeat on different days.
            int idx = _rng.Next(NotificationMessages.DailyQuestMessages.Length);
            return NotificationMessages.DailyQuestMessages[idx];
        }

        /// <summary>
        /// Returns the seconds from now until the target. With trigger 12, a pause at 15:00 and day
        /// 1, the target is tomorrow at 12:00, which is 75600 seconds. Day 0 at that time would be
        /// negative, which is why the daily quest code uses Today only while the trigger hour is
        /// still ahead.
        /// </summary>
        int SecondsFromNowToMiddayInDays(int day)
        {
            // Here it is for testing
            if (!Config.getCurrent().speedyLocalNotif)
            {
                DateTime target = _todayTriggerDate.AddDays(day);
                return (int)(target - DateTime.Now).TotalSeconds;
            }
            else
            {
                // In the quick mode the delay is 10 seconds plus one second per day offset; for
                // example, day 20 gives 30 seconds.
                DateTime target = DateTime.Now.AddSeconds(10).AddSeconds(day);
                return (int)(target - DateTime.Now).TotalSeconds;
            }
        }

        void ScheduleNotificationInDays(string message, int day)
        {
            // The delay is measured from this moment, because the platform call takes a relative
            // number of seconds.
            int secondsUntilTimer = SecondsFromNowToMiddayInDays(day);
            _msdk.CreateLocalNotification(NotificationTitle, message, secondsUntilTimer, 0, 0);
        }

        int GetDaysFromNow(TimeSpan timespan)
        {
            DateTime target = DateTime.Now.Add(timespan);
            DateTime targetMidday = target.Date.AddHours(NotificationHourTrigger);
            return (targetMidday - DateTime.Today).Days;
        }

        #region Handler
        private void OnProfileReady(NodeProfile profile)
        {
            Debug.Log("[Notification] Profile is ready - BEGIN");

            // Setting the profile enables daily quest reminders at the next pause. SetProfile
            // reloads the acceptance flags from the profile and rewrites the local file.
            _profile = profile;
            _notificationConfig.SetProfile(_profile);

            Debug.Log("[Notification] Profile is ready - END");
        }

        private void OnProfileDisconnected()
        {
            // After a disconnect, later pauses schedule only the recall notifications.
            _profile = null;
        }
        #endregion
    }

    internal static class NotificationMessages
    {
        /// <summary>
        /// These strings are resolved once, when the static class is first initialized, in whatever
        /// language is active at that moment.
        /// </summary>
        public static string[] DailyQuestMessages = new string[]
        {
            Strings.Get(StringID.NOTIFICATION_MSG_QUEST_REMINDER_01),
            Strings.Get(StringID.NOTIFICATION_MSG_QUEST_REMINDER_02),
            Strings.Get(StringID.NOTIFICATION_MSG_QUEST_REMINDER_03),
            Strings.Get(StringID.NOTIFICATION_MSG_QUEST_REMINDER_04),
            Strings.Get(StringID.NOTIFICATION_MSG_QUEST_REMINDER_05),
            Strings.Get(StringID.NOTIFICATION_MSG_QUEST_REMINDER_06),
            Strings.Get(StringID.NOTIFICATION_MSG_QUEST_REMINDER_07),
        };

        public static string MissionRefreshMessage = Strings.Get(StringID.NOTIFICATION_MSG_MISSION_REMINDER);

        public static string[] RecallMessages = new string[]
        {
            Strings.Get(StringID.NOTIFICATION_MSG_RECALL_D_3),
            Strings.Get(StringID.NOTIFICATION_MSG_RECALL_D_7),
            Strings.Get(StringID.NOTIFICATION_MSG_RECALL_D_20),
        };
    }
}
