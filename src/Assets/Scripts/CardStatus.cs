using System;

namespace Assets.Scripts
{
	/// <summary>
	/// Bit flags: a card both Cursed and Frozen carries the value 3.
	/// </summary>
	[Flags]
	public enum CardStatus
	{
		None = 0,
		// If this changes, server changes aussi
		Cursed = 1,
		Frozen = 2
	}
}
