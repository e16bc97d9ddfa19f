/*
 * Drives the start flow from a console, on what looks like a first start on the device. It clears
 * the saved-data folder, then runs frames until the guest profile is ready and prints the
 * notification choices file. It pauses and resumes the app to show the local notifications
 * scheduled and the analytics events recorded. After the player accepts notifications, it does the
 * same again to compare. A second run resets the engine and the session, then starts against a
 * server that serves only region "EU" and prints the popup the flow opens.
 */
using System;
using System.IO;
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.Mono.Common;
using Assets.Scripts.NetworkClasses;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Plays the engine's part for the game's start: runs the flow against the game server
    /// stand-in, sends the app to background and back before and after the player accepts
    /// notifications, then starts again against a server of another region.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            // A first start on this device: nothing saved yet.
            string persistentDataPath = Path.Combine(Path.GetTempPath(), "game-example");
            // Deleting the folder before Engine.Reset keeps files from an earlier run, such as
            // notification_config.json, from changing what gets printed.
            if (Directory.Exists(persistentDataPath))
                Directory.Delete(persistentDataPath, true);
            Engine.Reset(persistentDataPath);

            // The server is disposed when the using block ends, before the second run creates its
            // own.
            using (new GameServer.GameServer(Config.getCurrent().serverUrl, BuildInfo.VERSION, BuildInfo.REGION))
            {
                Scene.Build();
                // Frames run until the login step has filled the session's profile; the two extra
                // frames let work that follows login run before the results are read.
                Engine.RunUntil(() => Menu.ClientProfileSession.Profile != null);
                Engine.RunFrames(2);
                NodeProfile profile = Menu.ClientProfileSession.Profile;
                Print("Guest profile ready: " + profile.Username);
                // File.ReadAllText throws if nothing in the scene has written this file by now.
                Print("Notification choices: " + File.ReadAllText(Path.Combine(persistentDataPath, "notification_config.json")));

                PauseAndResume();

                Print("The player accepts notifications");
                // Calls the component directly, as pressing the accept button would.
                UnityEngine.Object.FindObjectOfType<NotificationConfig>().AcceptToReceiveNotifications();
                Engine.RunFrames(2);
                Print("Notification choices: " + File.ReadAllText(Path.Combine(persistentDataPath, "notification_config.json")));

                PauseAndResume();
            }

            Print("Start against a server that serves region EU only");
            // The engine reset and a fresh ProfileSession drop the first run's profile, so the
            // second run logs in from scratch.
            Engine.Reset(persistentDataPath);
            Menu.ClientProfileSession = new ProfileSession();
            using (new GameServer.GameServer(Config.getCurrent().serverUrl, BuildInfo.VERSION, "EU"))
            {
                Scene.Build();
                // The flow opens a GenericPopup when a step fails, so waiting for one waits for
                // the failure.
                Engine.RunUntil(() => UnityEngine.Object.FindObjectOfType<GenericPopup>() != null);
                var popup = UnityEngine.Object.FindObjectOfType<GenericPopup>();
                Print("Popup shown: " + popup.Title + " - " + popup.Message);
            }
        }

        /// <summary>
        /// Each scheduled notification is printed with its delay and its wall time, which is
        /// ScheduledAt plus FireTime seconds. For example, FireTime 3600 prints 01:00:00. Counting
        /// again after the resume shows whether resuming cleared them.
        /// </summary>
        private static void PauseAndResume()
        {
            Print("App paused");
            Engine.SendApplicationPause(true);
            var scheduled = MSDK.Notification_GetScheculedLocal();
            Print(scheduled.Length + " notification(s) scheduled");
            foreach (var notification in scheduled)
                Print("  in " + TimeSpan.FromSeconds(notification.FireTime) + " (at " + notification.ScheduledAt.AddSeconds(notification.FireTime).ToString("g") + "): " + notification.Body);
            Print("Analytics: " + string.Join(", ", MSDK.AnalyticsEvents.Select(e => e.Name)));

            Print("App resumed");
            Engine.SendApplicationPause(false);
            Print(MSDK.Notification_GetScheculedLocal().Length + " notification(s) scheduled");
        }

        private static void Print(string line)
        {
            Console.WriteLine("==> " + line);
        }
    }
}
