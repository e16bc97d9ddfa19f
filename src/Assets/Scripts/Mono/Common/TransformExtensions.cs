/*
 * Reparents transforms so that they sit exactly at the parent's origin.
 */
using UnityEngine;

namespace Assets.Scripts.Mono.Common
{
    public static class TransformExtensions
    {
        /// <summary>
        /// Puts the transform under the parent, at its origin, unrotated and unscaled.
        /// </summary>
        public static void SetParentAsOrigin(this Transform transform, Transform parent)
        {
            // With false the local values are kept rather than the world ones, and the next lines
            // reset them.
            transform.SetParent(parent, false);
            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.identity;
            transform.localScale = Vector3.one;
        }

        public static void SetParentAsRectOrigin(this RectTransform transform, RectTransform parent)
        {
            transform.SetParentAsOrigin(parent);
            // The anchored position is measured from the anchors, so it needs zeroing too.
            transform.anchoredPosition = Vector2.zero;
        }
    }
}
