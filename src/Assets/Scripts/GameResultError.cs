/*
 * Seven values numbered from 0, with None as the zero default.
 */
namespace Assets.Scripts
{
	public enum GameResultError
	{
		None,
		NoConnection,
		LoadProfileError,
		StoreProfileError,
		UnknownGameMode,
		DeckNotFound,
		SessionIsOver
	}
}
