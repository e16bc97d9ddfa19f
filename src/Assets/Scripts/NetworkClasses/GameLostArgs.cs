using System;

namespace Assets.Scripts.NetworkClasses
{
    /// <summary>
    /// Why the match ended for the losing side, and whether an internal error ended it.
    /// </summary>
    public class GameLostArgs : EventArgs
    {
        public GameLostCause Cause { get; set; }
        public bool InternalError { get; set; }
    }

    /// <summary>
    /// A match entry of the profile's history. The history screen that would fill it is absent.
    /// </summary>
    public class NodeProfileHistoryGame
    {
    }
}
