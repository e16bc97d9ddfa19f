/*
 * Three values: Life is 0, Move is 1 and Armor is 2.
 */
namespace Assets.Scripts.Mono.Session.Characters
{
	public enum ERabbidStatFx
	{
		Life,
		Move,
		Armor
	}
}
