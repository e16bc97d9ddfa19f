/*
 * A trigger type that adds nothing to AchievmentTrigger beyond forwarding its profile.
 */
using Assets.Scripts.NetworkClasses;

namespace Assets.Scripts.Achievments
{
    public class ConnectToUplayTrigger : AchievmentTrigger
    {
        public ConnectToUplayTrigger(NodeProfile profile): base(profile)
        {
        }
    }
}
