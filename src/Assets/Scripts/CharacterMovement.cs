/*
 * Nine single-bit flags up to 256 that combine, so Move with EndMoveOnBoardLimit is 33.
 */
using System;

namespace Assets.Scripts
{
	[Flags]
	public enum CharacterMovement
	{
		None = 0,
		Move = 1,
		Teleport = 2,
		Advance = 4,
		Retreat = 8,
		MoveOver = 16,
		EndMoveOnBoardLimit = 32,
		EndMoveNextToOtherPlayer = 64,
		EndMoveInFrontOfOtherPlayer = 128,
		EndMoveBehindOtherPlayer = 256
	}
}
