/*
 * Nine values numbered 0 to 8 in declared order, with AddCardAbility as the zero default.
 */
namespace Assets.Scripts.GameplayActions
{
	public enum CardModificationType
	{
		AddCardAbility,
		RemoveCardAbility,
		SetWeaponValue,
		ModifyFadingAndDurability,
		ModifyFading,
		ModifyDurability,
		ModifyCastingCost,
		ModifyPower,
		ModifyRange
	}
}
