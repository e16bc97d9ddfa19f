/*
 * A trigger type that only passes its profile to the AchievmentTrigger base constructor.
 */
using Assets.Scripts.NetworkClasses;

namespace Assets.Scripts.Achievments
{
    public class Complete500MissionsTrigger : AchievmentTrigger
    {
        public Complete500MissionsTrigger(NodeProfile profile) : base(profile)
        {
        }
    }
}
