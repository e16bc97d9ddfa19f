/*
 * Gathers shared enums, a timer-style delegate, a generic clone interface and a string-constant
 * class used across the game's scripts. Every enum except PhysicLayer relies on C# implicit
 * numbering from zero. In those enums, inserting a member anywhere but the end changes the numeric
 * value of every member after it. The System.Timers import supplies the ElapsedEventArgs type for
 * the delegate declared here.
 */
using System.Timers;

namespace Assets.Scripts
{
    /// <summary>
    /// Values run Unknown 0, Server 1, Player1 2, Player2 3, AllPlayers 4, Invalid 5; Unknown is
    /// what an unset field holds.
    /// </summary>
    public enum ActorType
    {
        Unknown,
        Server,
        Player1,
        Player2,
        AllPlayers,
        Invalid
    }
    public enum AttackInfo
    {
        HitSequenceStarted,
        HitSequenceEnded
    }
    /// <summary>
    /// Activable is 0 and therefore the value of an unset activation status field.
    /// </summary>
    public enum CardActivationStatus
    {
        Activable,
        DoesNotHaveActivationType,
        OutOfRange,
        NotEnoughEnergy,
        AlreadyUsedThisTurn,
        Heavy,
        EmptyFading,
        EmptyDurability,
        FaceDown,
        Frozen,
        UnmatchedConditions,
        WillFumble
    }
    /// <summary>
    /// None is 0 and the default.
    /// </summary>
    public enum CardActivationType
    {
        None,
        Durability,
        Pay
    }
    public enum CardAlternateRarity
    {
        Regular,
        Foil
    }
    public enum CardEventType
    {
        Cycled,
        Drawn,
        Crushed,
        Discarded,
        Destroyed
    }
    public enum CardMoveCause
    {
        Unspecified,
        FuryUnleashed
    }
    public enum CardOperation
    {
        BurnEffectHasBeenConsumed,
        EffectHasBeenTriggered,
        TrapHasBeenTriggered
    }
    public enum CardPileType
    {
        DrawPile,
        WoundPile,
        TrashPile,
        Hand
    }
    /// <summary>
    /// Free is 0 and Legendary 4; Any comes last at 5.
    /// </summary>
    public enum CardRarity
    {
        Free,
        Common,
        Rare,
        SuperRare,
        Legendary,
        Any
    }
    /// <summary>
    /// Any is 0, so an unset CardSet reads as Any rather than a specific set.
    /// </summary>
    public enum CardSet
    {
        Any,
        Unreleased,
        Noobie,
        Hero,
        StarterPack
    }
    /// <summary>
    /// Weapon, Stance and Item are 0, 1 and 2, the same numbers SlotType gives them; here 3 is
    /// Colorless and Any is 4.
    /// </summary>
    public enum CardType
    {
        Weapon,
        Stance,
        Item,
        Colorless,
        Any
    }
    /// <summary>
    /// Craft is 0, so an unset ContextState reads as Craft.
    /// </summary>
    public enum ContextState
    {
        Craft,
        MainMenu,
        Shop,
        Missions,
        CardPackOpening,
        CardsAndCharacters,
        Wardrobe,
        Rules,
        Settings,
        LoadingGame,
        Matchmaking,
        DeckBuilder,
        GameMulligan,
        GameStart,
        GamePaused,
        GameResumed,
        GameLoose,
        GameWin,
        GameEnd,
        ApplicationStart,
        WoundPile,
        EndGameXp,
        EndGameRewards
    }
    public enum Direction
    {
        Left,
        Right
    }
    /// <summary>
    /// Inside Assets.Scripts this name resolves to this delegate rather than the System.Timers one
    /// of the same name, because the enclosing namespace is searched before the using directive;
    /// its second parameter is still System.Timers.ElapsedEventArgs.
    /// </summary>
    public delegate void ElapsedEventHandler(object sender, ElapsedEventArgs e);
    public enum GameEventCause
    {
        MoveCommand,
        CardOrFuryEffect,
        BeginningOfTurn,
        EndOfTurn
    }
    /// <summary>
    /// Values are Win 0, Lose 1 and NeverPlayed 2.
    /// </summary>
    public enum GameResult
    {
        Win,
        Lose,
        NeverPlayed
    }
    /// <summary>
    /// Values follow declaration order from 0, so a sound appended at the end keeps existing
    /// numbers stable, while inserting one in the middle shifts every later sound.
    /// </summary>
    public enum GameSound
    {
        CardPackOpeningDiamondClick,
        CardPackOpeningDiamondExplosion,
        CardPackOpeningDeckOpening,
        DeckBuilderCardSelected,
        DeckBuilderCardReleased,
        DeckBuilderCardCantSelect,
        DeckBuilderCardZoom,
        DeckBuilderCardAdded,
        DeckBuilderCardRemoved,
        FurySelectionScreenFurySelection,
        FurySelectionScreenFuryValidation,
        GameSessionRabbidsHurt,
        GameSessionRabbidsAttackHighCloseStart,
        GameSessionRabbidsAttackHighDistantStart,
        GameSessionRabbidsAttackLowCloseStart,
        GameSessionRabbidsAttackLowDistantStart,
        GameSessionRabbidsMove,
        GameSessionRabbidsGameReady,
        GameSessionRabbidsNewTurn,
        GameSessionRabbidsIdle,
        GameSessionRabbidsStanceChanged,
        GameSessionRabbidsWin,
        GameSessionRabbidsLoose,
        GameSessionGameStart,
        GameSessionGamePaused,
        GameSessionGameResumed,
        GameSessionGameLoose,
        GameSessionGameWin,
        GameSessionGameEnd,
        GameSessionRabbidsCardPlayedFX,
        GameSessionPullbackStart,
        GameSessionPullbackRelease,
        GameSessionPullbackReady,
        GameSessionPullbackTriggered,
        GameSessionRabbidsItemCursed,
        GameSessionRabbidsItemFreeze,
        GameSessionRabbidsStateGuard,
        GameSessionRabbidsStateGuardLost,
        GameSessionRabbidsStateStun,
        GameSessionRabbidsGetPoisoned,
        GameSessionRabbidsPoisonEffectTriggered,
        GameSessionRabbidsTeleportInFX,
        GameSessionRabbidsTeleportOutFX,
        GameSessionRabbidsBackstabReadyFX,
        GameSessionDrawCard,
        GameSessionCardSelectedFromHand,
        GameSessionCardPlayed,
        GameSessionRabbidsMovePositionSelection,
        GameSessionRabbidsStartPositionSelection,
        GameSessionFuryReady,
        GameSessionFuryActivation,
        GameSessionManaCristalRefilled,
        GameSessionManaCristalGain,
        GameSessionWeaponEquip,
        GameSessionStanceEquip,
        GameSessionItemEquip,
        GameSessionEquipmentHighlight,
        GameSessionStartTimer,
        GameSessionEndTimer,
        GameSessionMenuOptionClic,
        GameSessionSpecialCardEffectUpdate,
        GameSessionSpecialCardEffectUsed,
        GameSessionSpecialCardEffectActivation,
        GameSessionTurnPanel,
        GameSessionFightPanel,
        GameSessionEndOfTurn,
        GameSessionCardPlay,
        GameSessionZoomIn,
        GameSessionZoomOut,
        GameSessionCardDestruction,
        GameSessionPushBack,
        MainMenuApplicationStart,
        MainMenuPlayerLogged,
        MainMenuWarningMessage,
        MulliganDeselection,
        MulliganDrawFirstCard,
        MulliganDrawCard,
        MulliganDrawLastCard,
        MulliganSplat,
        MulliganConfirm,
        MulliganEnter,
        RankStarEarned,
        RankStarLoose,
        RankRankRaise,
        RankRankLoose,
        UIMainButton,
        UIBackButton,
        UIFightButton,
        UIRadioButton,
        UIIncrementBuySliderStart,
        UIIncrementBuySliderStop,
        VersusSelectionScreenEnter,
        MulliganDrawCardRerollTrail,
        GameSessionRabbidsAttackEnd,
        GamesessionRabbidsMoonsick,
        CardPackOpeningSelectGem,
        CardPackOpeningDropGem,
        EndGameXPLevelUpGainLevel,
        EndGameXPLevelUpBarStop,
        EndGameXPLevelUpBarStart,
        EndGameRewardOpenReward,
        GameSessionRabbidsHeal,
        GameSessionRabbidsGainArmor,
        GameSessionRabbidsGainMove,
        GameSessionRabbidsInjuryEffect,
        GameSessionCardCrushedToWoundPile,
        CardPackOpeningRevealCard,
        CardPackOpeningMachineActivated,
        GameSessionWoundPileButton,
        SocialPanelClose,
        SocialPanelOpen,
        GameSessionTimerExploded,
        GameSessionTimerStopped,
        GameSessionCardDiscarded,
        CraftingDestroyCard,
        CraftingCraftCard,
        TutorialHandAppears,
        GameSessionWoundPileTrail,
        EndGamePanelVictory,
        EndGamePanelVictoryVanished,
        EndGamePanelVictorySub,
        EndGamePanelDefeat,
        EndGamePanelDefeatVanished,
        EndGamePanelDefeatSub,
        EndGamePanelXp,
        EndGamePanelXpVanished,
        EndGamePanelXpSub,
        EndGamePanelReward,
        EndGamePanelRewardVanished,
        EndGamePanelRewardSwitch,
        DeckBuilderSearchCristalUnlight,
        DeckBuilderSearchCristalHighlight,
        DeckBuilderSearchTypeUnlight,
        DeckBuilderSearchTypeHighlight,
        GameSessionTrapInstalled,
        GameSessionTrapDisappeared,
        MainMenuToyAppears,
        MainMenuToySquished,
        ShopRemoveCardPack,
        ShopAddCardPack,
        ShopRemoveChestPack,
        ShopAddChestPack,
        CinematicIntroductionStart,
        CinematicIntroductionEnd,
        ResultScreenWin,
        ResultScreenLose,
        ResultScreenWinAppear,
        ResultScreenLoseAppear
    }
    /// <summary>
    /// None is 0, the value an unset GameState holds.
    /// </summary>
    public enum GameState
    {
        None,
        WaitingForMulligan,
        GameStarted,
        WaitingForPlayersToBeReady,
        Finished
    }
    public enum GuardChangeType
    {
        Activated,
        Broken,
        Lost
    }
    /// <summary>
    /// Generic counterpart of System.ICloneable: Clone returns T, so callers get a typed copy
    /// without casting from object. Whether the copy is deep or shallow is left to each
    /// implementer.
    /// </summary>
    public interface ICloneable<T>
    {
        T Clone();
    }
    /// <summary>
    /// UNDEFINED is 0, so a status that was never assigned reads as UNDEFINED rather than SUCCESS,
    /// which is 1.
    /// </summary>
    public enum MetadataRequestStatus
    {
        UNDEFINED,
        SUCCESS,
        NO_DATA,
        BAD_DATA,
        INVALID_REGION,
        UNKNOWN_VERSION,
        UNSUITABLE_BUILD_ENV,
        FARM_NOT_FOUND,
        CONNECTION_ERROR
    }
    /// <summary>
    /// The only enum here with explicit values: Default 0, TransparentFX 1, IgnoreRaycast 2, then 3
    /// is skipped, Water 4, UI 5, then 6 and 7 are skipped. HandCard is 8, and HUDFront 9,
    /// PannedCard 10 and Loading 11 count on from it.
    /// </summary>
    public enum PhysicLayer
    {
        Default,
        TransparentFX,
        IgnoreRaycast,
        Water = 4,
        UI = 5,
        HandCard = 8,
        HUDFront,
        PannedCard,
        Loading
    }
    /// <summary>
    /// Any is 2, after Player 0 and Opponent 1.
    /// </summary>
    public enum PlayerType
    {
        Player,
        Opponent,
        Any
    }
    /// <summary>
    /// Valid is the only member, so it is also the default value.
    /// </summary>
    public enum ProfileCommandValidity
    {
        Valid
    }
    /// <summary>
    /// String constants compared by value; being const, they are copied into each use site at
    /// compile time, so changing one needs the using code rebuilt.
    /// </summary>
    public static class QualityString
    {
        public const string High = "High";
        public const string Medium = "Medium";
        public const string Low = "Low";
        public const string NotSupported = "NotSupported";
    }
    /// <summary>
    /// MiddleLeft comes last at 6.
    /// </summary>
    public enum ScreenPosition
    {
        TopLeft,
        TopCenter,
        TopRight,
        BottomLeft,
        BottomCenter,
        BottomRight,
        MiddleLeft
    }
    /// <summary>
    /// Weapon, Stance and Item share the numbers 0 to 2 with CardType. Any is 3 here, while
    /// CardType uses 3 for Colorless, so an integer cast between the two maps Colorless to
    /// SlotType.Any.
    /// </summary>
    public enum SlotType
    {
        Weapon,
        Stance,
        Item,
        Any
    }
    /// <summary>
    /// Internal, so only this assembly sees it; Uninitialized is 0 and the default.
    /// </summary>
    internal enum SocialFacadeState
    {
        Uninitialized,
        Ready,
        Disposed
    }
    /// <summary>
    /// Anywhere is the only member and the default.
    /// </summary>
    public enum TapType
    {
        Anywhere
    }
}
