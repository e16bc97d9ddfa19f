using System;

namespace Assets.Scripts.DataHolders
{
    /// <summary>
    /// One side's result of a match, as the end-game screens show it.
    /// </summary>
    public class GameResultInfos
    {
        public ActorType Player { get; set; }
        public GameResult Result { get; set; }
        public GameLostCause Cause { get; set; }
        public bool ErrorOccured { get; set; }
        public int CurrencyMainGain { get; set; }
        public PlayerRankInfos BeforeGameInfos { get; set; } = new PlayerRankInfos();
        public PlayerRankInfos AfterGameInfos { get; set; } = new PlayerRankInfos();
        public PlayerXpAndLevelInfos BeforeGameXpInfos { get; set; } = new PlayerXpAndLevelInfos();
        public PlayerXpAndLevelInfos AfterGameXpInfos { get; set; } = new PlayerXpAndLevelInfos();
        public PlayerXpAndLevelInfos AfterGameXpInfosWithoutBonus { get; set; } = new PlayerXpAndLevelInfos();
        public int LevelUpRewardId { get; set; }
        public CharacterClassType UnlockedClass { get; set; }
    }

    /// <summary>
    /// Rank 0 is the elite rank, where the displayed position takes the place of the rank.
    /// </summary>
    public class PlayerRankInfos
    {
        public int Rank { get; set; }
        public int Stars { get; set; }
        public int DisplayedPosition { get; set; }
    }

    /// <summary>
    /// Per-class values, indexed by CharacterClassType.
    /// </summary>
    public class PlayerXpAndLevelInfos
    {
        private static readonly int ClassCount = Enum.GetValues(typeof(CharacterClassType)).Length;

        public int[] Level { get; set; } = new int[ClassCount];
        public int[] XpInLevel { get; set; } = new int[ClassCount];
        public int[] GlobalXp { get; set; } = new int[ClassCount];
    }
}
