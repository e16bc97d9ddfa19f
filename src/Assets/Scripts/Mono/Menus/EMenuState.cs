namespace Assets.Scripts.Mono.Menus
{
	public enum EMenuState
	{
		Login = 0,
		Migration,
		MainMenu,
		Versus,
		DeckBuilder,
		Shop,
		CardPackOpening,
		Settings,
		Missions,
		WardRobe,
		Tutorial,
		/// <summary>
		/// Count is 11, one past Tutorial; None stays -1, outside that range.
		/// </summary>
		Count,

		// WARNING: Status saver stores this as an int. Only add elements after Count
		None = -1
	}
}
