/*
 * A serializable holder whose constructor binds TriggerClass to the WinFirstRankedGameTrigger
 * type, tying the data to it.
 */
using System;
using Assets.Scripts.Achievments;

namespace Assets.Scripts.DataHolders
{
    [Serializable]
    public class WinFirsRankedGameTriggerHolder : TaskTriggerHolder
    {
        public WinFirsRankedGameTriggerHolder()
        {
            TriggerClass = typeof(WinFirstRankedGameTrigger);
        }
    }
}
