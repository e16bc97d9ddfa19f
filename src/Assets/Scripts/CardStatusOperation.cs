/*
 * Three values numbered 0 to 2 in declared order, with Add first.
 */
namespace Assets.Scripts
{
	public enum CardStatusOperation
	{
		Add,
		Remove,
		RemoveAll
	}
}
