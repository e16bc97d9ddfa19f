/*
 * Lists crafting-check results; Valid is 0, so it is the enum's default.
 */
namespace Assets.Scripts.Crafting
{
    public enum ECraftValidity
    {
        Valid,
        NewbieCard,
        AlreadyOwnTwoCopies,
        UnownedCard,
        NotEnoughCraftCurrency
    }
}
