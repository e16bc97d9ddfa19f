/*
 * Four single-bit flags up to 8, where None, the zero value, sets no bit.
 */
using System;

namespace Assets.Scripts
{
	[Flags]
	public enum ContextualHelp
	{
		None = 0,
		Crush = 1,
		Ruse = 2,
		AdditionalCardInfo = 4,
		FuryEffect = 8,
	}
}
