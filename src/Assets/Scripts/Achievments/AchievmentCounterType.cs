/*
 * Four values numbered from 0, with None as the zero default.
 */
namespace Assets.Scripts.Achievments
{
	public enum AchievmentCounterType
	{
		None,
		ConnectToFaceBook,
		CardCraft,
		Friends
	}
}
