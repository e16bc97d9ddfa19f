/*
 * Declares enums describing gameplay actions, from value sources and statuses to movement,
 * modifiers and damage visuals, each numbered implicitly from zero.
 */
namespace Assets.Scripts.GameplayActions
{
    public enum ActionValueType
    {
        Constant,
        Attribute
    }
    public enum AttackEmitterType
    {
        Weapon,
        Spell
    }
    /// <summary>
    /// None is 0, so an unset AttributeType names no attribute.
    /// </summary>
    public enum AttributeType
    {
        None,
        Moves,
        Armor,
        Energy,
        CardsInHand,
        WeaponAttackValue,
        WeaponRangeValue
    }
    public enum CharacterStatus
    {
        None,
        Poisoned,
        Confused,
        Moonsicked
    }
    public enum DamageType
    {
        Any,
        CombatDamage,
        LifeLoss,
        Poison
    }
    /// <summary>
    /// The trailing comma after Unlock is allowed by C# and adds no member; TemporaryGain is 0.
    /// </summary>
    public enum EnergyActionType
    {
        TemporaryGain,
        Unlock,
    }
    public enum ModifierType
    {
        Attribute,
        SpecialSkill,
        CardCost
    }
    public enum MoveStepType
    {
        Constant,
        PlayerAttribute,
        OpponentAttribute,
        BoardLimit
    }
    /// <summary>
    /// Values run from Advance 0 to Rotate 9 in listed order; inserting a move changes the numbers
    /// of every move after it.
    /// </summary>
    public enum MoveType
    {
        Advance,
        Retreat,
        RandomFreeSpace,
        NextToTheOtherCharacter,
        InFrontOfTheOtherCharacter,
        BehindTheOtherCharacter,
        CenterSpace,
        Push,
        Pull,
        Rotate
    }
    public enum StatModifierEndCondition
    {
        CardLeaveBoard,
        ModifiedCardLeaveBoard,
        EndOfTheNextAttack,
        BeginningOfNextTurn,
        CardOfGivenTypeIsPlayed,
        EndOfTurn
    }
    /// <summary>
    /// None is 0, the value an unset visual damage field holds.
    /// </summary>
    public enum VisualDamageType
    {
        None,
        Claws,
        Sword,
        Gun,
        Punch,
        Magic,
        Flytox,
        Mine,
        MachineGun,
        RocketLauncher,
        Grenade,
        Injury,
        Shield
    }
}
