/*
 * A serializable holder whose constructor binds TriggerClass to the Complete500MissionsTrigger
 * type, tying this data to that trigger.
 */
using System;
using Assets.Scripts.Achievments;

namespace Assets.Scripts.DataHolders
{
    [Serializable]
    public class Complete500MissionsTriggerHolder : TaskTriggerHolder
    {
        public Complete500MissionsTriggerHolder()
        {
            TriggerClass = typeof(Complete500MissionsTrigger);
        }
    }
}
