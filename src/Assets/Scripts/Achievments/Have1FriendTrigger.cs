/*
 * A trigger with a goal of one, counted under the Friends counter type; it reports having a
 * counter only when the profile returns a count other than -1 for that type.
 */
using Assets.Scripts.NetworkClasses;

namespace Assets.Scripts.Achievments
{
    public class Have1FriendTrigger : AchievmentTrigger
    {
        public Have1FriendTrigger(NodeProfile profile) : base(profile)
        {
        }

        public override int GoalValue
        {
            get { return 1; }
        }

        public override AchievmentCounterType Type
        {
            get { return AchievmentCounterType.Friends; }
        }

        public override bool HasACounter()
        {
            return _profile.GetCountForAchievmentType(Type) != -1;
        }
    }
}
