/*
 * Four values numbered 0 to 3, with CardPack as the zero default.
 */
namespace Assets.Scripts.Mono.Menus.RightBodies
{
	public enum EShopSection
	{
		CardPack,
		GameCurrency,
		Costume,
		StarterPack
	}
}
