namespace Assets.Scripts
{
	public enum EArena
	{
		// WARNING: Make sure that the order of appearence is the same on the server and on the client
		// IMPORTANT!!! REGENERATE SINGLETONS BEFORE TESTING IN EDITOR!!
		Statue,
		Jungle,
		Legacy,

		/// <summary>
		/// ActiveCount equals the number of arenas above it (3) only while it stays last.
		/// </summary>
		ActiveCount
	}
}
