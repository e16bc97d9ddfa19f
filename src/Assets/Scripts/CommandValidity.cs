/*
 * Codes with explicit numbers from 0 to 23, where Valid is 0 and so is the default. Each number is
 * written out, so moving a member keeps its value, and a stored or sent code still maps to the
 * same name.
 */
namespace Assets.Scripts
{
	// Make sure to update Server/ServerCommand.cs
	public enum CommandValidity
	{
		Valid = 0,
		ServerShouldNotReceiveServerCommands = 1,
		CardNotInHand = 2,
		NotEnoughEnergyToPlayCard = 3,
		CantSendCommandForOtherPlayer = 4,
		UnknownPlayer = 5,
		PlayerIsNotActive = 6,
		PlayerIsActive = 7,
		NotEnoughRemainingMoves = 8,
		NoRemainingAttackAction = 9,
		UnreachablePosition = 10,
		UnreachableTarget = 11,
		FuryNotUnleashable = 12,
		ActivatedCardIsNotOnBoardOrNotActivable = 13,
		CardCantBeActivatedRightNow = 14,
		CantActivateFaceDownCard = 15,
		NotAReplayGame = 16,
		CantPerformMulliganTwice = 17,
		CantRerollSameCardTwice = 18,
		CantRerollCardNotInHand = 19,
		CantSelectFuryTwice = 20,
		CantPerformMulliganRightNow = 21,
		CantDitchCardNow = 22,
		GameIsAlreadyFinished = 23
	}
}
