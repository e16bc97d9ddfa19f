using System;
using System.Text.Json.Serialization;
using Assets.Scripts.DataHolders;

namespace Assets.Scripts.NetworkClasses
{
    /// <summary>
    /// A change the game server makes to the profile. The server knows each command by its class
    /// name without the ProfileCommand suffix.
    /// </summary>
    public abstract class ProfileCommand
    {
        [JsonIgnore]
        public string Name
        {
            get { return GetType().Name.Replace("ProfileCommand", string.Empty); }
        }

        /// <summary>
        /// The type of the data the server answers with, or null when it answers none.
        /// </summary>
        [JsonIgnore]
        public virtual Type OutputType
        {
            get { return null; }
        }
    }

    public class WritePublicDataProfileCommand : ProfileCommand
    {
        public string Key { get; set; }
        public object Value { get; set; }
    }

    public class CollectLevelRewardProfileCommand : ProfileCommand
    {
        public int LevelUpRewardId { get; set; }
    }

    public class NotifyTutorialMissionEndProfileCommand : ProfileCommand
    {
        public int MissionIndex { get; set; }
        public GameResult Result { get; set; }
        public PlayerXpAndLevelInfos XpInfos { get; set; }

        /// <summary>
        /// The server answers with the profile as the report left it.
        /// </summary>
        [JsonIgnore]
        public override Type OutputType
        {
            get { return typeof(NodeProfile); }
        }
    }

    public class InitPrimaryTradeProfileCommand : ProfileCommand
    {
        public string ProductId { get; set; }

        [JsonIgnore]
        public override Type OutputType
        {
            get { return typeof(PrimaryTradeInitOutput); }
        }
    }

    public class ExecPrimaryTradeProfileCommand : ProfileCommand
    {
        public string ProductId { get; set; }
        public string TransactionId { get; set; }
        public string PurchaseNumber { get; set; }

        [JsonIgnore]
        public override Type OutputType
        {
            get { return typeof(PrimaryTradeExecOutput); }
        }
    }

    public class UpdatePrimaryTradeProfileCommand : ProfileCommand
    {
        public string PurchaseNumber { get; set; }
        public string ClientState { get; set; }
    }

    public class PrimaryTradeInitOutput
    {
        public string PurchaseNumber { get; set; }
    }

    public class PrimaryTradeExecOutput
    {
        public string TransactionId { get; set; }
    }

    public class ProfileTaskOutput
    {
        public object data;
    }

    public class ProfileTaskCompleteEventArgs : NodeProfileEventArgs
    {
        public readonly ProfileTaskOutput output;

        public ProfileTaskCompleteEventArgs(int errorCode, string errorMessage, Exception exception, ProfileTaskOutput output)
            : base(errorCode, errorMessage, exception)
        {
            this.output = output;
        }
    }
}
