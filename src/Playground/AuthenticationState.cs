/*
 * Authentication screens and steps, numbered consecutively from kLanding at 5 through
 * kTOSReacceptance at 18.
 */
namespace Playground
{
    public enum AuthenticationState
    {
        /// <summary>
        /// Starting at 5 shifts every later member, so kLogin is 10.
        /// </summary>
        kLanding = 5,
        kCreateAccount,
        kDisplayTOS,
        kDisplayPrivacyPolicy,
        kDisplayTOU,
        kLogin,
        kCheckFirstPartyLogin,
        kAutologinWithUplayCredentials,
        kLoginWithFirstPartyCredentials,
        kForgotPassword,
        kLoginLinkFirstParty,
        kCreateAccountLinkFirstParty,
        kWelcome,
        kTOSReacceptance
    }
}
