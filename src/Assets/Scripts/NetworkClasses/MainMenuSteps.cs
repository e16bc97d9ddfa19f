/*
 * Four int constants from 0 to 3, and as const values they are inlined into each using assembly at
 * compile time.
 */
namespace Assets.Scripts.NetworkClasses
{
	public static class MainMenuSteps
	{
		public const int PLAY_TRAINING = 0;
		public const int CHOOSE_NICKNAME = 1;
		public const int GO_TO_SHOP = 2;
		public const int MENU_ONBOARDING_COMPLETED = 3;
	}
}
