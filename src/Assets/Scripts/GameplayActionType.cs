namespace Assets.Scripts
{
	// If this is changed, it changes on the server as well (ServerGameplayActionType). Please keep in sync
	public enum GameplayActionType
	{
		/// <summary>
		/// Implicit numbering runs from Choose = 0 to Status = 15; inserting shifts every later
		/// value.
		/// </summary>
		Choose,
		AbsorbDamage,
		Attack,
		CardStatus,
		Draw,
		Energy,
		Fury,
		Guard,
		Heal,
		InflictDamage,
		ModifyCard,
		ModifyDamage,
		ModifyStats,
		Move,
		MoveCard,
		Status
	}
}
