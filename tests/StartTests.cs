/*
 * Covers game start and the local notification reminders. The start tests build the scene and
 * check three outcomes: the path to a guest login, the alert shown when the server serves another
 * region or cannot be reached, and the notification choices file under the persistent data path.
 * The pause tests switch the app between paused and resumed, then read what MSDK has scheduled,
 * with fire times in seconds from now. NotificationConfig stores the player's choices in that
 * file, and a choice made while a profile is set also reaches the server.
 */
using System;
using System.IO;
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.Mono.Common;
using Assets.Scripts.Mono.Menus;
using Assets.Scripts.NetworkClasses;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class StartTests : GameTest
    {
        /// <summary>
        /// The choices file, which the tests read back as JSON text.
        /// </summary>
        private string NotificationFile
        {
            get { return Path.Combine(PersistentDataPath, "notification_config.json"); }
        }

        [Fact]
        public void Start_RunsSplashThenGuestLogin_AndWritesTheProfilesChoices()
        {
            // StartGame leaves a logged-in guest profile, the scheduler present and no popup, and
            // the choices file holds all five choices as false.
            NodeProfile profile = StartGame();

            Assert.True(profile.isLoggedIn);
            Assert.StartsWith("Guest", profile.Username);
            Assert.NotNull(Find<MobileNotificationScheduler>());
            Assert.Null(Find<GenericPopup>());
            Assert.Equal(ContextState.ApplicationStart, SoundManager.Instance.ContextState);
            Assert.Contains(SoundManager.Instance.GetComponent<AudioSource>().PlayedClips, clip => clip.name == "MainMenuApplicationStart");
            Assert.Equal("{\"HasAcceptedDailyQuest\":false,\"HasAcceptedFriendRequest\":false,\"HasAcceptedNewsAndAnnouncement\":false,\"HasAcceptedOther\":false,\"HasAcceptedSeasonReset\":false}",
                File.ReadAllText(NotificationFile));
        }

        [Fact]
        public void Start_ServerOfAnotherRegion_ShowsTheLocalizedRegionError_AndStops()
        {
            // The server serves another region, so start stops at an alert naming region WW and
            // version 1.0.0, with no scheduler, no network initializer and no profile.
            StartServer("EU");
            Example.Scene.Build();

            Assert.True(Engine.RunUntil(() => Find<GenericPopup>() != null));
            Engine.RunFrames(2);

            var popup = Find<GenericPopup>();
            Assert.Equal("Error", popup.Title);
            Assert.Equal("Region WW is not served for version 1.0.0.", popup.Message);
            Assert.Equal(EPopupType.Alert, popup.PopupType);
            Assert.Null(Find<MobileNotificationScheduler>());
            Assert.Null(Find<NetworkInitializer>());
            Assert.Null(Menu.ClientProfileSession.Profile);
        }

        [Fact]
        public void Start_UnreachableServer_ShowsTheConnectionError()
        {
            // With no server started, start ends at the connection error popup and no login step
            // exists.
            Example.Scene.Build();

            Assert.True(Engine.RunUntil(() => Find<GenericPopup>() != null));

            Assert.Equal("Cannot reach the server. Check your connection.", Find<GenericPopup>().Message);
            Assert.Null(Find<LoginStep>());
        }

        [Fact]
        public void Pause_SchedulesOnlyAcceptedReminders_AndResumeCancelsThem()
        {
            StartGame();

            // With no choices accepted, a pause schedules nothing.
            Engine.SendApplicationPause(true);
            Assert.Empty(MSDK.Notification_GetScheculedLocal());
            Engine.SendApplicationPause(false);

            Find<NotificationConfig>().AcceptToReceiveNotifications();
            // As a start on the day before left it: the days still count from the pause.
            Engine.SetField(Find<MobileNotificationScheduler>(), "_todayTriggerDate", DateTime.Today.AddDays(-1).AddHours(12));
            Engine.SendApplicationPause(true);

            var scheduled = MSDK.Notification_GetScheculedLocal();
            // Five reminders: three recalls with fixed bodies, then two quest reminders.
            Assert.Equal(5, scheduled.Length);
            Assert.All(scheduled, n => Assert.Equal("Reminder", n.Title));
            Assert.All(scheduled, n => Assert.Equal("notif_icon", n.Icon));
            Assert.Equal(new[] { "Your deck misses you.", "A week away? The arena is waiting.", "Come back and fight again!" }, scheduled.Take(3).Select(n => n.Body));
            // Recalls after 3, 7 and 20 days; quests from tomorrow on, as today's are not done.
            int[] days = { 3, 7, 20, 1, 2 };
            for (int i = 0; i < days.Length; i++)
            {
                // Fire times count seconds from now. For 3 days the target is today at 12:00 plus
                // three days, minus the current time, with a few seconds of slack for the time
                // passed since scheduling.
                double expected = (DateTime.Today.AddHours(12).AddDays(days[i]) - DateTime.Now).TotalSeconds;
                Assert.InRange(scheduled[i].FireTime, expected - 5, expected + 1);
            }
            Assert.All(scheduled.Skip(3), n => Assert.Contains("uest", n.Body));

            // Resuming cancels every scheduled reminder.
            Engine.SendApplicationPause(false);
            Assert.Empty(MSDK.Notification_GetScheculedLocal());
        }

        [Fact]
        public void Pause_QuestDayDone_RemindsFromToday_UnlessItsHourHasPassed_AndWithoutProfileOnlyRecalls()
        {
            NodeProfile profile = StartGame();
            Find<NotificationConfig>().AcceptToReceiveNotifications();
            Engine.RunFrames(2);
            profile.IsCurrentQuestDayCompleted = true;
            var scheduler = Find<MobileNotificationScheduler>();

            // Today's trigger hour is still ahead (midnight tonight).
            scheduler.NotificationHourTrigger = 24;
            Engine.SendApplicationPause(true);
            // With today's quest day done and the trigger hour still ahead, six reminders are
            // scheduled, one more than when the quest day was not done.
            Assert.Equal(6, MSDK.Notification_GetScheculedLocal().Length);
            Engine.SendApplicationPause(false);

            // Today's trigger hour has passed: the reminders start tomorrow at that hour.
            scheduler.NotificationHourTrigger = DateTime.Now.Hour;
            Engine.SendApplicationPause(true);
            var scheduled = MSDK.Notification_GetScheculedLocal();
            Assert.Equal(5, scheduled.Length);
            // Index 3 is the first quest reminder after the three recalls. With the trigger hour
            // set to the current hour, it fires tomorrow, 23 to 24 hours away.
            Assert.InRange(scheduled[3].FireTime, 23u * 3600, 24u * 3600);
            Engine.SendApplicationPause(false);

            // The handler is subscribed before the server goes away, so the disconnection that
            // follows is not missed.
            bool disconnected = false;
            Menu.ClientProfileSession.ProfileDisconnected += () => disconnected = true;
            Server.Dispose();
            Find<NotificationConfig>().SetMobileNotificationAcceptance("HasAcceptedSeasonReset", false);
            Assert.True(Engine.RunUntil(() => disconnected));

            Engine.SendApplicationPause(true);
            // Without a profile only the three recalls are scheduled.
            Assert.Equal(3, MSDK.Notification_GetScheculedLocal().Length);
        }

        [Fact]
        public void NotificationChoices_DefaultToNotAccepted_ThenFollowTheProfile_AndAChoiceReachesTheServer()
        {
            StartServer();
            // Before any profile is set, a new config reads every choice as not accepted and
            // writes that to the file.
            var config = UnityEngine.Object.Instantiate(Engine.CreatePrefab("NotificationConfig").AddComponent<NotificationConfig>());
            Engine.Frame();
            Assert.False(config.HasAcceptedNotification("HasAcceptedOther"));
            Assert.Contains("\"HasAcceptedOther\":false", File.ReadAllText(NotificationFile));

            // With a logged-in profile set, a choice updates both the config and the file; two
            // frames pass so it can reach the server.
            config.SetProfile(LogInAgain());
            config.SetMobileNotificationAcceptance("HasAcceptedOther", true);
            Assert.True(config.HasAcceptedNotification("HasAcceptedOther"));
            Assert.Contains("\"HasAcceptedOther\":true", File.ReadAllText(NotificationFile));
            Engine.RunFrames(2);

            // A new start reads the choices back from the file, and the server kept the profile's.
            var reloaded = UnityEngine.Object.Instantiate(Engine.CreatePrefab("NotificationConfig").AddComponent<NotificationConfig>());
            Engine.Frame();
            Assert.True(reloaded.HasAcceptedNotification("HasAcceptedOther"));
            Assert.True(LogInAgain().ReadPublicData<bool>("HasAcceptedOther"));
        }
    }
}
