/*
 * Plays the game's visual effects and, through OnEventDone on a GraphicEvent, tells the caller
 * when each one has finished. Particle effects reuse a single scene object per kind: the object is
 * moved to the target position and played, and a coroutine polls each frame until the emitter
 * stops. Trails and shine effects are instead instantiated from prefabs under a given parent. A
 * trail calls back twice: when its head arrives the event completes, and when its tail arrives the
 * trail's GameObject is destroyed. Where an effect cannot run, the event is still completed,
 * either silently or just before an ArgumentNullException.
 */
using System;
using System.Collections;
using Assets.Scripts.GraphicEvents;
using Assets.Scripts.Mono.FX;
using Assets.Scripts.Mono.Session;
using UnityEngine;
using UnityEngine.Events;


namespace Assets.Scripts.Mono
{
    public class FxManager : MonoBehaviour
    {

        /// <summary>
        /// Each of these effect objects is moved and replayed in place rather than instantiated, so
        /// each kind shows at only one position at a time; a second launch moves it.
        /// </summary>
        public GameObject WeaponSummoning;
        public GameObject StanceSummoning;
        public GameObject ItemSummoning;
        public GameObject SpecialSummoning;

        public GameObject Equip;
        public GameObject Crush;

        public GameObject FuryCycle;

        /// <summary>
        /// Weapon, Item and Stance cards each have their own effect, and every other card type
        /// falls back to SpecialSummoning.
        /// </summary>
        public void LaunchSpawnFxAt(CardType cardType, Vector3 position, GraphicEvent graphicEvent)
        {
            GameObject toLaunch;
            switch (cardType)
            {
                case CardType.Weapon:
                    toLaunch = WeaponSummoning;
                    break;
                case CardType.Item:
                    toLaunch = ItemSummoning;
                    break;
                case CardType.Stance:
                    toLaunch = StanceSummoning;
                    break;
                default:
                    toLaunch = SpecialSummoning;
                    break;

            }
            LaunchFxAt(toLaunch, Color.white, position, graphicEvent);
        }

        public void LaunchEquipFx(Vector3 position)
        {
            LaunchFxAt(Equip, Color.white, position, null);
        }

        public void LaunchCrushFx(Vector3 position)
        {
            LaunchFxAt(Crush, Color.white, position, null);
        }
        public void LaunchCrushFx(Vector3 position, GraphicEvent graphicEvent)
        {
            LaunchFxAt(Crush, Color.white, position, graphicEvent);
        }

        public void LaunchFyuryCycleFx(Vector3 position, GraphicEvent graphicEvent)
        {
            LaunchFxAt(FuryCycle, Color.white, position, graphicEvent);
        }

        /// <summary>
        /// A null fxObject skips the effect but still completes graphicEvent, so the event finishes
        /// even though nothing is shown.
        /// </summary>
        private void LaunchFxAt(GameObject fxObject, Color color, Vector3 position, GraphicEvent graphicEvent)
        {
            if (fxObject != null)
            {
                fxObject.transform.position = position;
                ParticleSystem emitter = fxObject.GetComponent<ParticleSystem>();
                // The ParticleSystem can sit on the object itself or on a child; the object's own
                // system is preferred.
                if (emitter == null)
                {
                    emitter = fxObject.GetComponentInChildren<ParticleSystem>();
                }
                // Every public caller passes Color.white, so each launch resets the start color
                // before playing.
                emitter.startColor = color;
                emitter.Play();
                if (graphicEvent != null)
                {
                    // Completion is tracked only when an event is given; otherwise nothing waits
                    // for the emitter.
                    StartCoroutine(OnEmittingEnded(emitter, graphicEvent));
                }
            }
            else if (graphicEvent != null)
            {
                graphicEvent.OnEventDone();
            }
        }
        

        /// <summary>
        /// Polls once per frame until the emitter stops playing, then completes the event, so the
        /// event ends with the particles rather than at launch.
        /// </summary>
        private IEnumerator OnEmittingEnded(ParticleSystem emitter, GraphicEvent graphicEvent)
        {
            while (emitter.isPlaying)
            {
                yield return null;
            }
            graphicEvent.OnEventDone();
        }

        public void StartTrailAnimation(Trail trailToInstantiate, Transform parent, GraphicEvent graphicEvent)
        {
            // The event is completed before the exception is thrown, so the failed call does not
            // leave it unfinished.
            if (trailToInstantiate == null)
            {
                graphicEvent.OnEventDone();
                throw new ArgumentNullException("trailToInstantiate");
            }
            Trail instance = InstantiateTrail(trailToInstantiate, parent);
            PlayTrail(instance, graphicEvent);
        }

        /// <summary>
        /// Creates a trail under parent with its first curve point at startPosition but does not
        /// play it; on a null prefab it logs and returns null instead of throwing.
        /// </summary>
        public Trail GenerateTrail(Trail trailToInstantiate, Transform parent, Vector3 startPosition)
        {
            if (trailToInstantiate == null)
            {
                Debug.LogError("Cannot generate a Trail from a null prefab");
                return null;
            }
            Trail instance = InstantiateTrail(trailToInstantiate, parent); 
            SetTrailPointPosition(instance, 0, startPosition);
            return instance;
        }

        public Trail GenerateTrail(Trail trailToInstantiate, Transform parent, Vector3 startPosition, Vector3 endPosition)
        {
            var trail = GenerateTrail(trailToInstantiate, parent, startPosition);
            if (trail != null)
            {
                // The last point has index pointCount-1, so on a 4-point curve index 3 is moved
                // and the trail spans startPosition to endPosition.
                SetTrailPointPosition(trail, trail.Bc.pointCount-1, endPosition);
            }
            return trail;
        }

        private static Trail InstantiateTrail(Trail trailToInstantiate, Transform parent)
        {
            Trail instance = Instantiate(trailToInstantiate);
            instance.transform.SetParent(parent);
            // SetParent keeps the world position by default, so the local position is then reset
            // to put the trail at the parent's origin.
            instance.transform.localPosition = Vector3.zero;
            return instance;
        }

        static void SetTrailPointPosition(Trail trail, int idx, Vector3 pos)
        {
            // An out-of-range index is logged and ignored rather than thrown; for example, index 4
            // on a 4-point curve changes nothing.
            if (idx < 0 || idx >= trail.Bc.pointCount)
            {
                Debug.LogErrorFormat("Attempt so set point {0} of trail {1}, but it has only {2} points!", idx.ToString(), trail.name, trail.Bc.pointCount.ToString());;
                return;
            }

            BezierPoint point = trail.Bc[idx];
            // Only x and y come from pos; the point keeps its current z, so the curve's depth is
            // unchanged.
            point.position = new Vector3(pos.x, pos.y, point.position.z);
            trail.Bc.SetDirty();
        }

        /// <summary>
        /// The head callback completes the event, and the tail callback destroys the trail's
        /// GameObject, so the instance must not be used after its tail arrives.
        /// </summary>
        public void PlayTrail(Trail trail, GraphicEvent graphicEvent)
        {
            trail.Play(
                () => TrailHeadArrivedHandler(graphicEvent), 
                () => TrailTailArrivedHandler(trail.gameObject));
        }

        public void ReversePlayTrail(Trail trail, float duration, GraphicEvent graphicEvent)
        {
            // Duration is assigned before ReversePlay starts so that the reversed run uses the new
            // value.
            trail.Duration = duration;
            trail.ReversePlay(
                () => TrailHeadArrivedHandler(graphicEvent),
                () => TrailTailArrivedHandler(trail.gameObject));
        }

        private void TrailHeadArrivedHandler(GraphicEvent graphicEvent)
        {
            graphicEvent.OnEventDone();
        }


        private void TrailTailArrivedHandler(GameObject trail)
        {
            Destroy(trail);
        }


        /// <summary>
        /// A null prefab completes the event when one is given and then throws; otherwise the
        /// instance is parented, placed and played.
        /// </summary>
        public void PlayShineFx(FX_FadeColorScale prefab, Transform parent, GraphicEvent graphicEvent)
        {
            if (prefab == null)
            {
                if (graphicEvent != null)
                {
                    graphicEvent.OnEventDone();
                }
                throw new ArgumentNullException("prefab");
            }
            var shineFxInstance = Instantiate(prefab);
            shineFxInstance.transform.SetParent(parent);
            // Places the effect at the parent's origin in x and y with a local z of -6.
            shineFxInstance.transform.localPosition = new Vector3(0, 0, -6);

            shineFxInstance.Play();

            // The instance is only destroyed by OnShineFxEnded, which runs only when an event is
            // given.
            if (graphicEvent != null)
            {
                StartCoroutine(OnShineFxEnded(shineFxInstance, graphicEvent));
            }
        }

        private IEnumerator OnShineFxEnded(FX_FadeColorScale fxScript, GraphicEvent graphicEvent)
        {
            // StartCoroutine runs this up to the first yield at once, so the check happens in the
            // same frame as Play; the effect counts as finished once its script disables itself.
            if (fxScript.isActiveAndEnabled)
            {
                while(fxScript.enabled)
                {
                    yield return null;
                }
            }
            else
            {
                // An inactive effect is not waited for: it is destroyed and the event is completed
                // at once.
                Debug.Log("(harmless log) Attempt to launch an unactive fx: " + fxScript.name);
            }

            // The object is destroyed before the event is completed, so whatever reacts to the
            // event no longer finds the effect in the scene.
            Destroy(fxScript.gameObject);
            graphicEvent.OnEventDone();
        }
    }
}
