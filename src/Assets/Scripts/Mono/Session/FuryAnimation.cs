/*
 * Plays a one-shot fury banner. Awake caches the Animation component and spawns a particle effect
 * as a child. SetClassAndFury fills in the portrait sprite and the localized card name.
 * PlayAnimation shows the object, starts the animation and the particles, and then checks once per
 * frame until the animation stops. When it stops, the GraphicEvent is told it is done, the
 * particles stop and the object hides itself, so it stays inactive between plays.
 */
using Assets.Scripts.Mono.AssetsLoading;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.DataHolders;
using Assets.Scripts.GraphicEvents;
using Assets.Scripts.Localization;

namespace Assets.Scripts.Mono.Session
{
    public class FuryAnimation : MonoBehaviour
    {
        [SerializeField]
        private Image _characterImage;

        [SerializeField]
        private TextMeshProUGUI _furyName;

        private Animation _animation;
        private ParticleSystem _fx;


        private void Awake()
        {
            _animation = GetComponent<Animation>();

            var fxPrefab = AssetLoadingUtilities.LoadCommonFxPrefab("FX_HUD_FuryVS");
            if (fxPrefab != null)
            {
                // The prefab is spawned once per component, and the particle system is taken from
                // its children rather than its root.
                var fx = Instantiate(fxPrefab);
                fx.transform.SetParentAsOrigin(transform);
                _fx = fx.GetComponentInChildren<ParticleSystem>();
            }
            else
            {
                Debug.LogError("FuryAnimation - Cannot get the FX prefab from AssetBundles");
            }
        }

        public void InitRect(float width, float height)
        {
            var rectTransform = GetComponent<RectTransform>();
            if (rectTransform != null)
            {
                rectTransform.sizeDelta = new Vector2(width, height);
            }
        }

        public void SetClassAndFury(CharacterClassType characterClassType, int furyCardIdx)
        {
            var sprite = AssetLoadingUtilities.LoadCharacterSessionFurySprite(characterClassType, furyCardIdx);
            // If no sprite is found, the previous portrait stays, while the fury name below is
            // still updated.
            if (sprite != null)
            {
                _characterImage.sprite = sprite;
            }

            SetFury(furyCardIdx);
        }

        private void SetFury(int furyCardIdx)
        {
            _furyName.text = Strings.GetLocalizedCardName(furyCardIdx);
        }

        public void PlayAnimation(GraphicEvent graphicEvent)
        {
            // The object is activated first because Unity cannot start a coroutine on an inactive
            // GameObject.
            gameObject.SetActive(true);
            _animation.Play();
            _fx.Play();
            StartCoroutine(CoWaitForAnimationEnd(graphicEvent));
        }

        private System.Collections.IEnumerator CoWaitForAnimationEnd(GraphicEvent graphicEvent)
        {
            while (_animation.isPlaying)
            {
                yield return null;
            }
            // OnEventDone is called only once the Animation reports it is no longer playing, and
            // before the object is hidden.
            graphicEvent.OnEventDone();
            _fx.Stop();
            gameObject.SetActive(false);
        }
    }
}
