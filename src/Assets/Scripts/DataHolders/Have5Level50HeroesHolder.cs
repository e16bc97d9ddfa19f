/*
 * A serializable holder whose constructor binds TriggerClass to the Have5Level50Heroes type, tying
 * the data to it.
 */
using System;
using Assets.Scripts.Achievments;

namespace Assets.Scripts.DataHolders
{
    [Serializable]
    public class Have5Level50HeroesHolder : TaskTriggerHolder
    {
        public Have5Level50HeroesHolder()
        {
            TriggerClass = typeof(Have5Level50Heroes);
        }
    }
}
