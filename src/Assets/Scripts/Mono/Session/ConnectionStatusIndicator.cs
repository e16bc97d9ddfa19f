/*
 * Tints an icon by connection state. Offline, lagging and online each map to a color set in the
 * inspector, and the icon starts with the online color.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Mono.Session
{
    public class ConnectionStatusIndicator : MonoBehaviour
    {
        [SerializeField]
        private Image _icon;
        [SerializeField]
        private Color _onlineColor = Color.green;
        [SerializeField]
        private Color _laggingColor = Color.yellow;
        [SerializeField]
        private Color _offlineColor = Color.red;

        private void Awake()
        {
            _icon.color = _onlineColor;
        }

        public void SetConnectionStatus(EConnectionStatus status)
        {
            _icon.color = GetStatusColor(status);
        }

        private Color GetStatusColor(EConnectionStatus status)
        {
            switch (status)
            {
                case EConnectionStatus.Offline:
                    return _offlineColor;
                case EConnectionStatus.Lagging:
                    return _laggingColor;
                case EConnectionStatus.Online:
                // Any other status value also gets the online color.
                default:
                    return _onlineColor;
            }
        }
    }
}
