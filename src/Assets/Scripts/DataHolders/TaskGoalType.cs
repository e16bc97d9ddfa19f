/*
 * Nineteen implicit values numbered 0 to 18, with Choose as the zero default. Inserting a member
 * renumbers every member after it.
 */
namespace Assets.Scripts.DataHolders
{
	public enum TaskGoalType
	{
		Choose,
		SpecificTrigger,
		MoveOverSpaces,
		InflictHits,
		Backstab,
		CornerAttack,
		DistanceAttack,
		MeleeAtack,
		WinGame,
		PlayGame,
		PlayCards,
		UseCards,
		UseFury, //Counting system is Millieme : 1000 millieme = 1 fury
		FinishQuest,
		ReachCharacterLevel,
		CreateDeck,
		BuyCardPack,
		CompleteMission,
		TutorialLesson
	}
}
