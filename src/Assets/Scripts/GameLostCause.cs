/*
 * Four values numbered 0 to 3, with Death first and Error last.
 */
namespace Assets.Scripts
{
	public enum GameLostCause
	{
		Death,
		Concede,
		Disconnection,
		Error
	}
}
