/*
 * Six values numbered 0 to 5, with None as the zero default.
 */
namespace Assets.Scripts.GameplayActions
{
	public enum SpecialSkill
	{
		None,
		IgnoreMoveMalus,
		IgnoreStrengthMalus,
		ImmuneToPushback,
		CancelPushback,
		ImmuneToStatus
	}
}
