/*
 * Fourteen single-bit flags from 1 to 8192 that combine, so PlayerMove with EndTurnButton is 8196.
 * None is the empty set.
 */
using System;

namespace Assets.Scripts
{
	[Flags]
	public enum HudElements
	{
		None = 0,
		PlayerStanceSlot = 1,
		PlayerItemSlot = 2,
		PlayerMove = 4,
		PlayerHealthPoints = 8,
		PlayerFuryArea = 16,
		OpponentStanceSlot = 32,
		OpponentItemSlot = 64,
		OpponentHealthPoints = 128,
		OpponentMove = 256,
		OpponentFuryArea = 512,
		OptionsButton = 1024,
		Fight = 2048,
		PlayerTurn = 4096,
		EndTurnButton = 8192
	}
}
