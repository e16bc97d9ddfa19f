/*
 * Names kinds of visual effect; Spawn is the only value.
 */
namespace Assets.Scripts.Mono
{
    public enum FxType
    {
        Spawn,
    }
}
