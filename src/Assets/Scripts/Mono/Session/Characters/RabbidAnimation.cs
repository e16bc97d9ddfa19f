/*
 * Seven values numbered 0 to 6 in declared order, with AttackStart first.
 */
namespace Assets.Scripts.Mono.Session.Characters
{
	public enum RabbidAnimation
	{
		AttackStart,
		Win,
		Lose,
		AttackEnd,
		Hit,
		Summoning,
		Idle
	}
}
