/*
 * Nine values numbered 0 to 8 in declared order, with Card as the default.
 */
namespace Assets.Scripts.DataHolders
{
	public enum RewardType
	{
		Card,
		GoldCoin,
		MoonSlime,
		Medal,
		CardPack,
		Costume,
		Fury,
		CosmeticSilver,
		CosmeticGold
	}
}
