using Assets.Scripts;
using Assets.Scripts.Mono.Flow.Common;
using Assets.Scripts.Mono.Menus;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// What the start scene holds, built as the engine would load it: the prefabs the scripts
    /// instantiate, and the game flow with its splash and guest login steps.
    /// </summary>
    public static class Scene
    {
        public static GameFlow Build()
        {
            var notificationConfig = Engine.CreatePrefab("NotificationConfig").AddComponent<NotificationConfig>();
            var scheduler = Engine.CreatePrefab("MobileNotificationScheduler").AddComponent<MobileNotificationScheduler>();
            scheduler.NotifcationConfigPrefab = notificationConfig;
            scheduler.NotificationHourTrigger = 12;
            scheduler.NotificationTitle = "Reminder";
            Engine.RegisterResource("InAppPurchasesHandler", Engine.CreatePrefab("InAppPurchasesHandler").AddComponent<InAppPurchasesHandler>().gameObject);

            var splash = Step<SplashUIManager>("Splash");
            Engine.SetField(splash, "_mobileNotificationSchedulerPrefab", scheduler);
            var login = Step<LoginStep>("Login");

            var flow = new GameObject("GameFlow").AddComponent<GameFlow>();
            Engine.SetField(flow, "_steps", new GameFlowStep[] { splash, login });
            return flow;
        }

        private static T Step<T>(string name) where T : GameFlowStep
        {
            var step = new GameObject(name);
            step.SetActive(false);
            return step.AddComponent<T>();
        }
    }
}
