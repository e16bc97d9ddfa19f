/*
 * Lists stat effect kinds and the animation states a rabbid can play.
 */
using UnityEngine;

namespace Assets.Scripts.Mono.Session
{
    public enum ERabbidStatFx
    {
        Life,
        Move,
        Armor,
    }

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
