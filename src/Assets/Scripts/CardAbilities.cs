/*
 * Five single-bit flags that combine with bitwise OR, and None means no bit is set.
 */
using System;

namespace Assets.Scripts
{
	[Flags]
	public enum CardAbilities
	{
		None = 0,
		Heavy = 1,
		DoubleStrike = 2,
		Initiative = 4,
		ImmuneToStatus = 8,
		ImmuneToDiscard = 16
	}
}
