/*
 * Seven single-bit flags up to 64 that combine, so HandToHand with Back is 65.
 */
using System;

namespace Assets.Scripts
{
	[Flags]
	public enum AttackFlags
	{
		None = 0,
		HandToHand = 1,
		Backstab = 2,
		Cornered = 4,
		Ranged = 8,
		Centered = 16,
		Front = 32,
		Back = 64,
	}
}
