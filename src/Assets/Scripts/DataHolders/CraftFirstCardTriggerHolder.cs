/*
 * A serializable holder whose constructor binds TriggerClass to the CraftFirstCardTrigger type,
 * tying the data to it.
 */
using System;
using Assets.Scripts.Achievments;

namespace Assets.Scripts.DataHolders
{
    [Serializable]
    public class CraftFirstCardTriggerHolder : TaskTriggerHolder
    {
        public CraftFirstCardTriggerHolder()
        {
            TriggerClass = typeof (CraftFirstCardTrigger);
        }
    }
}
