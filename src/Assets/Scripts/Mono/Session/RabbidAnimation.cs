using UnityEngine;

using Assets.Scripts.Core.ArenaGame;

using Assets.Scripts.Mono.Particles;

namespace Assets.Scripts.Mono.Session
{
    /// <summary>
    /// Character stats that have their own visual effect.
    /// </summary>
    public enum ERabbidStatFx
    {
        Life,
        Move,
        Armor,
    }

    /// <summary>
    /// Animation states a character can play during a match.
    /// </summary>
    public enum RabbidAnimation
    {
        AttackStart,
        Win,
        Lose,
        AttackEnd,
        Hit,
        Summoning,
        Idle,
    }
}
