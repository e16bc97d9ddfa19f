using System.Collections.Generic;
using Assets.Scripts.DataHolders;
using UnityEngine;

namespace Assets.Scripts
{
    /// <summary>
    /// Game data shipped under Resources/Data, each file read on first use.
    /// </summary>
    public static class Globals
    {
        private static LevelsData _levels;
        private static TasksDatabase _tasksDatabase;
        private static CardsDatabase _cardsDatabase;

        public static TasksDatabase TasksDatabase
        {
            get { return _tasksDatabase ?? (_tasksDatabase = Load<TasksDatabase>("Data/tasks")); }
        }

        public static CardsDatabase CardsDatabase
        {
            get { return _cardsDatabase ?? (_cardsDatabase = Load<CardsDatabase>("Data/cards")); }
        }

        /// <summary>
        /// Experience a character needs to pass from the given level to the next.
        /// </summary>
        public static int XpNeedToLevelUp(int level)
        {
            if (_levels == null)
            {
                _levels = Load<LevelsData>("Data/levels");
            }
            return _levels.XpNeedToLevelUp[level - 1];
        }

        public static string GetConnectionType()
        {
            switch (Application.internetReachability)
            {
                case NetworkReachability.ReachableViaLocalAreaNetwork:
                    return "WIFI";
                case NetworkReachability.ReachableViaCarrierDataNetwork:
                    return "MOBILE";
                default:
                    return "NONE";
            }
        }

        private static T Load<T>(string path)
        {
            return JsonUtility.FromJson<T>(Resources.Load<TextAsset>(path).text);
        }

        private class LevelsData
        {
            public List<int> XpNeedToLevelUp;
        }
    }

    public static class RewardManager
    {
        /// <summary>
        /// The task of that type rewarding the level the class reached in this game, or -1 when the
        /// class did not level up or no task rewards that level.
        /// </summary>
        public static int GetRewardId(TaskType taskType, GameResultInfos result, CharacterClassType characterClass)
        {
            int newLevel = result.AfterGameXpInfos.Level[(int)characterClass];
            if (newLevel <= result.BeforeGameXpInfos.Level[(int)characterClass])
                return -1;
            TaskHolder task = Globals.TasksDatabase.Tasks.Find(t => t.Type == taskType && t.TaskParameters.MinValue == newLevel);
            return task == null ? -1 : task.Id;
        }

        /// <summary>
        /// The reward icons sit in the sprite sheet in the order of RewardType.
        /// </summary>
        public static int GetIconIdInSpriteSheet(RewardType rewardType)
        {
            return (int)rewardType;
        }
    }
}
