/*
 * A trigger type that only hands its profile to the AchievmentTrigger base constructor.
 */
using Assets.Scripts.NetworkClasses;

namespace Assets.Scripts.Achievments
{
    public class Have5Level50Heroes : AchievmentTrigger
    {
        public Have5Level50Heroes(NodeProfile profile) : base(profile)
        {
        }
    }
}
