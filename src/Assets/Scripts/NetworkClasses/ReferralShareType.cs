/*
 * How a referral was shared; zero, the default, means no share.
 */
namespace Assets.Scripts.NetworkClasses
{
    public enum ReferralShareType
    {
        None = 0,
        ShareFB = 1,
        Clipboard = 2,
    }
}
