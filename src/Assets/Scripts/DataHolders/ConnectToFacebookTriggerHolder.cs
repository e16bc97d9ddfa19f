/*
 * A serializable holder whose constructor binds TriggerClass to the ConnectToFacebookTrigger type,
 * tying the data to it.
 */
using System;
using Assets.Scripts.Achievments;

namespace Assets.Scripts.DataHolders
{
    [Serializable]
    public class ConnectToFacebookTriggerHolder : TaskTriggerHolder
    {
        public ConnectToFacebookTriggerHolder()
        {
            TriggerClass = typeof (ConnectToFacebookTrigger);
        }
    }
}
