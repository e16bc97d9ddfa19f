/*
 * Three single-bit flags plus None, so any subset of them fits in one value.
 */
using System;

namespace Assets.Scripts
{
	[Flags]
	public enum CardElements
	{
		None = 0,
		ManaCost = 1,
		Speed = 2,
		Strength = 4
	}
}
