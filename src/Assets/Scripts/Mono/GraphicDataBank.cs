/*
 * Holds sprites, textures, trail objects, an FX prefab, layout numbers for each aspect ratio and
 * tile colors, all assigned in the inspector on one object. That object is created on first access
 * by cloning a prefab loaded from Resources. Nested serializable classes group these assets as
 * inspector foldouts, and callers read them through the public fields. ResolutionStuff picks the
 * layout set that matches the current screen's aspect ratio.
 */
using Assets.Scripts.Mono.Common;
using UnityEngine;
using System;
using Assets.Scripts.Mono.FX;
using Assets.Scripts.Mono.Session;

namespace Assets.Scripts.Mono
{
    public class GraphicDataBank : MonoBehaviour
    {
        #region Statics
        /// <summary>
        /// Set by CreateInstance. Once Unity destroys the object, its overloaded null check makes
        /// this compare as null, so the next access clones the prefab again.
        /// </summary>
        private static GraphicDataBank _instance = null;

        public static GraphicDataBank Instance
        {
            get
            {
                // Every read goes through CreateInstance, so the first access from anywhere
                // creates the bank, and later reads only do the null test.
                CreateInstance();
                return _instance;
            }
        }

        public static void CreateInstance()
        {
            if (_instance == null)
            {
                // The loaded asset is only a template; the clone is the scene object that becomes
                // the instance.
                var go = Instantiate(Resources.Load<GameObject>("GraphicdataBank"));
                if (go != null)
                {
                    // If the clone lacks this component, _instance stays null and the next access
                    // clones the prefab again.
                    _instance = go.GetComponent<GraphicDataBank>();
                }
            }
        }
        #endregion


        [Serializable]
        public class MinicardBackgroundClass
        {
            public Sprite SpecialMinicardBackground;
            public Sprite WeaponMinicardBackground;
            public Sprite StanceMinicardBackground;
            public Sprite ItemMinicardBackground;
        }

        [Serializable]
        public class RarityIconsTexturesClass
        {
            public Texture FreeRarityFxTexture;
            public Texture CommonRarityFxTexture;
            public Texture RareRarityFxTexture;
            public Texture SuperRareRarityFxTexture;
            public Texture LegendaryRarityFxTexture;

            /// <summary>
            /// Maps each of the five listed rarities to its texture; any other value returns null,
            /// which callers must handle.
            /// </summary>
            public Texture GetRarityFxTexture(CardRarity rarity)
            {
                switch (rarity)
                {
                    case CardRarity.Free:
                        return FreeRarityFxTexture;
                    case CardRarity.Common:
                        return CommonRarityFxTexture;
                    case CardRarity.Rare:
                        return RareRarityFxTexture;
                    case CardRarity.SuperRare:
                        return SuperRareRarityFxTexture;
                    case CardRarity.Legendary:
                        return LegendaryRarityFxTexture;
                    default:
                        return null;
                }
            }
        }

        [Serializable]
        public class TrailGameObjectsClass
        {
            [SerializeField]
            public Trail PlayerDrawTail;
            public Trail PlayerDiscardTrail;
            public Trail PlayerBackToDrawTrail;
            public Trail PlayerWoundPileTail;
            public Trail OpponentDrawTail;
            public Trail PlayerHealTrail;
            public Trail OpponentTrapRevealWeaponTrail;
            public Trail OpponentTrapRevealStanceTrail;
            public Trail OpponentTrapRevealItemTrail;
            public Trail PlayerWeaponCycledTrail;
            public Trail PlayerStanceCycledTrail;
            public Trail PlayerItemCycledTrail;
            public Trail OpponentWeaponCycledTrail;
            public Trail OpponentStanceCycledTrail;
            public Trail OpponentItemCycledTrail;
            public Trail PlayerHandCardCycledTrail;
            /// <summary>
            /// Created here so the list is not null before deserialization fills it; the entries
            /// keep the order set in the inspector.
            /// </summary>
            public System.Collections.Generic.List<Trail> MulliganTrails = new System.Collections.Generic.List<Trail>();
        }

        [Serializable]
        public class ShineFxClass
        {
            public FX_FadeColorScale WoundPileShinePrefab;
        }

        [Serializable]
        public class ResolutionStuffClass
        {
            /// <summary>
            /// One of these sets is kept for each supported aspect ratio, and ResolutionStuff
            /// decides which one applies.
            /// </summary>
            public float CameraSize;
            public float HandFactor;
            public float MulliganCardsFactor;
        }

        [Serializable]
        public class GroundTileColorsClass
        {
            public Color HighlightColor = Color.green;
            public Color UnlightColor = Color.white;
            /// <summary>
            /// These defaults apply to new components only; serialized inspector values replace
            /// them.
            /// </summary>
            public Color CurrentPlayerTileColor = new Color(1f, 0.84313726f, 0.101960786f, 1f);
        }

        public MinicardBackgroundClass MinicardBackgrounds;
        public RarityIconsTexturesClass RarityIconsTextures;
        [SerializeField]
        public TrailGameObjectsClass TrailGameObjects;
        public ShineFxClass ShineFx;
        public ResolutionStuffClass ResolutionStuff16_9;
        public ResolutionStuffClass ResolutionStuff4_3;
        public ResolutionStuffClass ResolutionStuff16_10;
        public GroundTileColorsClass GroundTileColors;

        public ResolutionStuffClass ResolutionStuff
        {
            get
            {
                // Checks 16:9 first, then 4:3, and uses the 16:10 set for any other aspect, so a
                // screen that ScreenUtils counts as neither gets 16:10.
                return ScreenUtils.Is169OrAlmost ? ResolutionStuff16_9 : ScreenUtils.Is43OrAlmost ? ResolutionStuff4_3 : ResolutionStuff16_10;
            }
        }
    }
}
