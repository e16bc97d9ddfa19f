/*
 * Gives out one shared portrait sheet, created on first request. Its GetPortrait makes a 1x1
 * sprite for a class the first time it is asked for and caches it, so each class always gets the
 * same Sprite object.
 */
using System.Collections.Generic;
using Assets.Scripts.DataHolders;
using UnityEngine;

namespace Assets.Scripts.Mono.AssetsLoading
{
    public static class AssetLoadingUtilities
    {
        private static CharacterPortraitsSpriteSheet _characterPortraits;

        public static CharacterPortraitsSpriteSheet LoadCharacterPortraitsSpriteSheet()
        {
            return _characterPortraits ?? (_characterPortraits = new CharacterPortraitsSpriteSheet());
        }
    }

    /// <summary>
    /// The portrait art is absent: each class gets a blank placeholder sprite named after it.
    /// </summary>
    public class CharacterPortraitsSpriteSheet
    {
        private readonly Dictionary<CharacterClassType, Sprite> _portraits = new Dictionary<CharacterClassType, Sprite>();

        public Sprite GetPortrait(CharacterClassType characterClass)
        {
            Sprite portrait;
            // A texture and sprite are created only on a cache miss. The pivot (0.5, 0.5) centres
            // the sprite, and the sprite takes the class's enum name.
            if (!_portraits.TryGetValue(characterClass, out portrait))
            {
                portrait = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
                portrait.name = characterClass.ToString();
                _portraits[characterClass] = portrait;
            }
            return portrait;
        }
    }
}
