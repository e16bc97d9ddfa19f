/*
 * Shows the end-game panel of all character slots after an unlock. Every slot receives its class
 * portrait and colours that depend on the profile's unlock state, and the shine object is placed
 * over the newly unlocked class.
 */
using Assets.Scripts.DataHolders;
using Assets.Scripts.Mono.AssetsLoading;
using UnityEngine;


namespace Assets.Scripts.Mono.Session.EndGame {
    public class CharacterUnlockedModule : MonoBehaviour {

        [SerializeField]
        private CharacterLockIndicator[] _characterAreas;

        [SerializeField]
        private GameObject _shineObject;

        [SerializeField]
        private Color _availableColor = Color.white;

        [SerializeField]
        private Color _unlockedColor = Color.green;

        [SerializeField]
        private Color _lockedColor = Color.grey;


        public void ShowUnlockedCharacter(CharacterClassType unlockedCharacter) {
            gameObject.SetActive(true);

            var characterPortraitholder = AssetLoadingUtilities.LoadCharacterPortraitsSpriteSheet();

            // Example: the newly unlocked class gets _unlockedColor and the shine. Other unlocked
            // classes get _availableColor. Locked classes get _lockedColor on the background and
            // the avatar.
            foreach (var characterArea in _characterAreas) {
                CharacterClassType classType = characterArea.GetCharacterClassType();
                Sprite avatar = characterPortraitholder.GetPortrait(classType);

                characterArea.SetAvatar(avatar);
                bool isUnlocked = Menu.ClientProfileSession.IsCharacterClassUnlocked(classType);

                var col = _unlockedColor;
                if (classType != unlockedCharacter) {
                    col = isUnlocked ? _availableColor : _lockedColor;
                } else {
                    if (_shineObject != null)
                        _shineObject.transform.position = characterArea.transform.position;
                }

                characterArea.SetBackGroundColor(col);
                // The avatar is tinted only when the class is locked; unlocked avatars keep their
                // current colour.
                if (!isUnlocked) {
                    characterArea.SetAvatarColor(_lockedColor);
                }
            }
        }

        public void Hide() {
            gameObject.SetActive(false);
        }

    }
}
