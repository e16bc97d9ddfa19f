/*
 * Holds one character portrait slot on the end-game screen: which class it stands for, plus
 * setters for the avatar sprite, avatar tint and background tint.
 */
using Assets.Scripts.DataHolders;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Mono.Session.EndGame {
    public class CharacterLockIndicator : MonoBehaviour {
        [SerializeField]
        private CharacterClassType _characterClassType;

        [SerializeField]
        private Image _avatar;

        [SerializeField]
        private Image _background;

        public CharacterClassType GetCharacterClassType() {
            return _characterClassType;
        }

        public void SetAvatar(Sprite sprite) {
            _avatar.sprite = sprite;
        }

        public void SetAvatarColor(Color col) {
            _avatar.color = col;
        }

        public void SetBackGroundColor(Color col) {
            _background.color = col;
        }
    }
}
