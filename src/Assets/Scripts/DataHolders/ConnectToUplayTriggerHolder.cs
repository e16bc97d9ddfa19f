/*
 * A serializable holder whose constructor binds TriggerClass to the ConnectToUplayTrigger type,
 * tying the data to it.
 */
using System;
using Assets.Scripts.Achievments;

namespace Assets.Scripts.DataHolders
{
    [Serializable]
    public class ConnectToUplayTriggerHolder : TaskTriggerHolder
    {
        public ConnectToUplayTriggerHolder()
        {
            TriggerClass = typeof (ConnectToUplayTrigger);
        }
    }
}
