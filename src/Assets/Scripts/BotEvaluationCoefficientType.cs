/*
 * Eleven implicit values numbered 0 to 10 in declared order, from HitPoints through Fury.
 */
namespace Assets.Scripts
{
	public enum BotEvaluationCoefficientType
	{
		HitPoints,
		OpponentHitPoints,
		Distance,
		Equipment,
		NewCards,
		OpponentCards,
		RemainingMoves,
		EstimatedDamage,
		FuryHoldMalus,
		SafetyDistance,
		Fury
	}
}
