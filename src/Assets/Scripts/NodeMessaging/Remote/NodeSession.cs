/*
 * Pairs two profiles for one match and gives each side its own fresh MissionManager. When
 * OnGameResultAvailable is called it relays the match result to the GameResultAvailable
 * subscribers; the session itself computes nothing.
 */
using System;
using Assets.Scripts.Missions;
using Assets.Scripts.NetworkClasses;

namespace NodeMessaging.Remote
{
    /// <summary>
    /// A match between two profiles; the end of the match hands each side's result to the
    /// listeners.
    /// </summary>
    public class NodeSession
    {
        public NodeSession(NodeProfile profileA, NodeProfile profileB)
        {
            ProfileA = profileA;
            ProfileB = profileB;
            MissionManagerA = new MissionManager();
            MissionManagerB = new MissionManager();
        }

        public NodeProfile ProfileA { get; private set; }
        public NodeProfile ProfileB { get; private set; }
        public MissionManager MissionManagerA { get; private set; }
        public MissionManager MissionManagerB { get; private set; }

        public event EventHandler<GameResultArgs> GameResultAvailable;

        /// <summary>
        /// With no subscribers the result is dropped; listeners receive this session as the sender.
        /// </summary>
        public void OnGameResultAvailable(GameResultArgs args)
        {
            if (GameResultAvailable != null)
            {
                GameResultAvailable(this, args);
            }
        }
    }
}
