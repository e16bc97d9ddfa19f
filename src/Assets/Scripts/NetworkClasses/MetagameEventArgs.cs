/*
 * Plain data holders for a leaderboard request, leaderboard entries and a player count reply; the
 * two reply types derive from NodeProfileEventArgs, always built with 0 and two nulls.
 */
using System.Collections.Generic;

namespace Assets.Scripts.NetworkClasses
{
    internal class LeaderboardRequestData
    {
        public LeaderboardRequestData(string token, string profileId)
        {
            this.token = token;
            this.profileId = profileId;
        }

        public string token { get; private set; }
        public string profileId { get; private set; }
    }

    public class LeaderBoard : NodeProfileEventArgs
    {
        List<LeaderboardEntry> _entries;

        /// <summary>
        /// Keeps the given list itself, not a copy, so later changes to that list show through
        /// Entries.
        /// </summary>
        public LeaderBoard(List<LeaderboardEntry> entries) : base(0, null, null)
        {
            _entries = entries;
        }

        public List<LeaderboardEntry> Entries { get { return _entries; } set { _entries = value; } }
    }

    public class LeaderboardEntry
    {
        public string username = string.Empty;
        public int rank = 0;
        public int stars = 0;
        public int position = 0;
        public bool requester = false;
    }

    public class UserCountResponseData : NodeProfileEventArgs
    {
        /// <summary>
        /// Both counts start at -1.
        /// </summary>
        public int playerCount = -1;
        public int matchmakingQueueLength = -1;

        public UserCountResponseData() : base(0, null, null)
        {
        }
    }
}
