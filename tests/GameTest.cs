using System;
using System.IO;
using Assets.Scripts;
using Assets.Scripts.DataHolders;
using Assets.Scripts.NetworkClasses;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Each test gets a new scene, a new session and clean stand-in records; StartGame runs the
    /// start scene of the example against a game server stand-in.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        protected readonly string PersistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        protected GameServer.GameServer Server;

        protected GameTest()
        {
            Engine.Reset(PersistentDataPath);
            Menu.ClientProfileSession = new ProfileSession();
            Menu.CurrentGameMode = GameMode.Unknown;
            MSDK.Store_TestPayPurchases(false);
            MSDK.Facebook_TestSetResult(MSDK.msdk_Result.MSDK_SUCCESS);
            MSDK.Notification_CancelAllLocalNotifications();
            MSDK.AnalyticsEvents.Clear();
            MSDK.FacebookStories.Clear();
        }

        protected void StartServer(string region = BuildInfo.REGION)
        {
            Server = new GameServer.GameServer(Config.getCurrent().serverUrl, BuildInfo.VERSION, region);
        }

        protected NodeProfile StartGame()
        {
            StartServer();
            Example.Scene.Build();
            Assert.True(Engine.RunUntil(() => Menu.ClientProfileSession.Profile != null));
            Engine.RunFrames(2);
            return Menu.ClientProfileSession.Profile;
        }

        /// <summary>
        /// A guest login on this device, answered with a new profile.
        /// </summary>
        protected static NodeProfile LogInAgain()
        {
            NodeProfile profile = Menu.ClientProfileSession.Profile;
            Menu.ClientProfileSession.Open(ELoginType.Guest, (sender, args) => { });
            Assert.True(Engine.RunUntil(() => Menu.ClientProfileSession.Profile != profile));
            return Menu.ClientProfileSession.Profile;
        }

        protected static T Find<T>() where T : UnityEngine.Object
        {
            return UnityEngine.Object.FindObjectOfType<T>();
        }

        /// <summary>
        /// A child object holding a component, as a prefab's hierarchy would.
        /// </summary>
        protected static T Child<T>(GameObject parent, string name) where T : Component
        {
            var child = new GameObject(name);
            child.transform.SetParent(parent.transform);
            return child.GetComponent<T>() ?? child.AddComponent<T>();
        }

        /// <summary>
        /// Ends the analytics session as a logout would, so the next test starts a new one.
        /// </summary>
        public void Dispose()
        {
            NodeProfile profile = Menu.ClientProfileSession.Profile;
            if (profile != null)
            {
                profile.isLoggedIn = true;
                FlurryTrackingManager.LogoutCompletedHandler();
            }
            if (Server != null)
                Server.Dispose();
            Directory.Delete(PersistentDataPath, true);
        }
    }
}
