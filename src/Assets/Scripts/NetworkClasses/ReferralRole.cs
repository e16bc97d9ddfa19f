/*
 * A user's side of a referral; zero, the default, means neither.
 */
namespace Assets.Scripts.NetworkClasses
{
    public enum ReferralRole
    {
        None = 0,
        Referrer = 1,
        Referee = 2,
    }
}
