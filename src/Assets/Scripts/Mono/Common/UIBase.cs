using UnityEngine;

namespace Assets.Scripts.Mono.Common
{
    /// <summary>
    /// Base of the menu panels and end-game screens.
    /// </summary>
    public abstract class UIBase : MonoBehaviour
    {
    }
}
