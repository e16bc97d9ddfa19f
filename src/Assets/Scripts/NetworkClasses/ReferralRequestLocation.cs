/*
 * Where a referral request came from; default zero means no location.
 */
namespace Assets.Scripts.NetworkClasses
{
    public enum ReferralRequestLocation
    {
        None = 0,
        Settings = 1,
        AccountCreation = 2,
    }
}
