/*
 * Declares gameplay and deck enums whose values count up from zero in listed order. An
 * uninitialized enum field holds zero, so such a field reads as the first member of its enum, such
 * as Constant, Any, None, Unknown or Valid.
 */
namespace Assets.Scripts.DataHolders
{
    public enum AmountType
    {
        Constant,
        All
    }
    public enum AttackType
    {
        Any,
        Backstab,
        Front,
        Back,
        Cornered,
        Ranged,
        Contact,
        Centered
    }
    public enum CardZoneType
    {
        Hand,
        Board
    }
    /// <summary>
    /// None is 0 and so the default; Any sits at 10, between the named classes and PeonMedieval
    /// (11) and PeonSciFi (12).
    /// </summary>
    public enum CharacterClassType
    {
        None,
        Knight,
        Wizard,
        Ninja,
        Hunter,
        Mecha,
        Soldier,
        Pirate,
        Fighter,
        Scientist,
        Any,
        PeonMedieval,
        PeonSciFi
    }
    public enum DeckType
    {
        Basic,
        Custom
    }
    /// <summary>
    /// Valid is 0, so a default DeckValidity reads as valid until some check assigns another
    /// member.
    /// </summary>
    public enum DeckValidity
    {
        Valid,
        UnknownCard,
        UnknownDeckClass,
        NotUsableByThisClass,
        TooMuchOfTheSameLegendary,
        TooMuchOfTheSameCard,
        TooMuchCards,
        NotEnoughCards,
        NotEnoughInCardsCollection
    }
    public enum DistanceType
    {
        Constant,
        PlayerRange
    }
    public enum ExecMode
    {
        None,
        Solo,
        Multiplayer,
        Server,
        Replay,
        Tutorial
    }
    /// <summary>
    /// Unknown is 0, the value an unset GameMode holds.
    /// </summary>
    public enum GameMode
    {
        Unknown,
        Tutorial,
        RankedFight,
        UnrankedFight,
        BasicPractice,
        RandomPractice,
        DailyQuest,
        FriendDuel
    }
    public enum MoveCardType
    {
        Cycle,
        Discard,
        Destroy
    }
    public enum MoveCondition
    {
        Any,
        Advance,
        Retreat,
        MoveOver,
        EndMoveOnBoardLimit,
        EndMoveNextToOtherPlayer,
        EndMoveInFrontOfOtherPlayer,
        EndMoveBehindOtherPlayer
    }
    public enum RequirementType
    {
        None,
        Distance,
        Status,
        Attribute
    }
    public enum TaskOrderType
    {
        Repeatable,
        Ordered
    }
    public enum TaskType
    {
        None,
        Mission,
        Achievment,
        Quest,
        LevelUp,
        SeasonReset
    }
    public enum TimeReference
    {
        Before,
        After
    }
}
