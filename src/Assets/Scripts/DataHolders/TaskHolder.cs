/*
 * Holds the task data and the lookup of the next level-up task.
 */
using System.Collections.Generic;

namespace Assets.Scripts.DataHolders
{
    public class TasksDatabase
    {
        public List<TaskHolder> Tasks;

        /// <summary>
        /// The first level-up task at or above the level, or null past the last one.
        /// </summary>
        public TaskHolder FindNextLevelTask(int level)
        {
            // Every task is scanned, and the LevelUp task with the smallest MinValue not below the
            // level is kept. With MinValue 5, 10 and 15, level 6 gives the task at 10, and level
            // 16 gives null. Because the comparison is strict, a tie keeps the first task in list
            // order.
            TaskHolder next = null;
            foreach (TaskHolder task in Tasks)
            {
                if (task.Type == TaskType.LevelUp && task.TaskParameters.MinValue >= level
                    && (next == null || task.TaskParameters.MinValue < next.TaskParameters.MinValue))
                {
                    next = task;
                }
            }
            return next;
        }
    }

    public class TaskHolder
    {
        public int Id;
        public TaskType Type;
        public TaskParametersHolder TaskParameters;
        public List<TaskRewardParameterHolder> RewardList;
    }

    public class TaskParametersHolder
    {
        public int MinValue;
    }

    public class TaskRewardParameterHolder
    {
        public RewardType RewardType;
    }
}
