/*
 * Five values numbered from 0, with None as the zero default.
 */
namespace Assets.Scripts.DataHolders
{
	public enum SpecificTrigger
	{
		None,
		ConnectToFacebook,
		CraftFirstCard,
		HaveAMentorAndPlayXGames,
		PupilAccomplishHisMentorshipAchievement
	}
}
