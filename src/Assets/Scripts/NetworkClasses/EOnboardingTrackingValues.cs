/*
 * Eleven values that start at 1, so FirstLaunch is 1 and TutorialCompleted is 11, and no member is
 * 0, the default.
 */
namespace Assets.Scripts.NetworkClasses
{
	public enum EOnboardingTrackingValues
	{
		FirstLaunch = 1,
		ContentDownloading,
		FirstConnection,
		IntroductionWatched,
		VideoSkipped,
		TutorialMission1Ended,
		TutorialMission2Ended,
		TutorialMission3Ended,
		FirstVisitToShop,
		FirstPackOpening,
		TutorialCompleted
	}
}
