/*
 * Creates a popup object that holds a title, a message and a type, and logs them. GameFlow opens
 * one when a step fails.
 */
using UnityEngine;

namespace Assets.Scripts.Mono.Common
{
    /// <summary>
    /// A message popup over the current screen.
    /// </summary>
    public class GenericPopup : MonoBehaviour
    {
        public string Title { get; private set; }
        public string Message { get; private set; }
        public EPopupType PopupType { get; private set; }

        /// <summary>
        /// Each call adds a new GameObject without removing earlier popups, so several can exist at
        /// once.
        /// </summary>
        public static void OpenPopup(string title, string message, EPopupType popupType)
        {
            var popup = new GameObject("GenericPopup").AddComponent<GenericPopup>();
            popup.Title = title;
            popup.Message = message;
            popup.PopupType = popupType;
            Debug.Log("[Popup " + popupType + "] " + title + ": " + message);
        }
    }
}
