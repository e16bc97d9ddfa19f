/*
 * Declares reason codes for coin, collection and craft changes, onboarding step numbers, friend
 * sources and matchmaking outcomes.
 */
namespace Assets.Scripts.NetworkClasses
{
    /// <summary>
    /// PrimaryStoreTransaction is 0 and the value of an unset reason.
    /// </summary>
    public enum CoinsVariationChangeReason
    {
        PrimaryStoreTransaction,
        SecondaryStoreTransaction,
        MatchReward,
        LevelUpReward,
        QuestReward,
        MissionReward,
        TutorialReward,
        AchievementReward,
        CheatedProfileTask
    }
    public enum CollectionVariationChangeReason
    {
        Booster,
        MissionReward,
        QuestReward,
        AchievementReward,
        CardCrafted,
        LevelUpReward
    }
    public enum CraftVariationChangeReason
    {
        CardCrafted,
        QuestReward,
        MissionReward,
        TutorialReward,
        AchievementReward,
        LevelUpReward
    }
    /// <summary>
    /// Consecutive const int steps from 0 to 4 in order, with the completion step highest; as
    /// constants they are compiled into the code that uses them.
    /// </summary>
    public static class CraftingSteps
    {
        public const int DISCOVERY = 0;
        public const int OPEN_CRAFT = 1;
        public const int DESTROY_CARD = 2;
        public const int SHOW_MOON_SLIME = 3;
        public const int CRAFT_ONBOARDING_COMPLETED = 4;
    }
    /// <summary>
    /// Same pattern over 0 to 3, ending in DECK_ONBOARDING_COMPLETED.
    /// </summary>
    public static class DeckBuilderSteps
    {
        public const int FIRST_TIME = 0;
        public const int CREATE_NINJA_DECK = 1;
        public const int ADD_CARD_TO_DECK = 2;
        public const int DECK_ONBOARDING_COMPLETED = 3;
    }
    public enum FriendSource
    {
        Unknown,
        InGame,
        Facebook
    }
    /// <summary>
    /// Pve is 0, the value an unset outcome holds; Unknown is 5.
    /// </summary>
    public enum MatchmakingOutcome
    {
        Pve,
        Pvp,
        PvpFallback,
        Cancel,
        Error,
        Unknown
    }
}
