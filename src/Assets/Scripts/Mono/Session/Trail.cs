/*
 * Moves a head object along a Bezier curve over Duration seconds, forward from 0 to 1 or backward
 * from 1 to 0, with optional cubic easing. PlayInternal resets the BezierCurveTrail on the head,
 * seeds it with the start point and sets the flags that Update reads each frame. Each frame Update
 * advances a cursor, turns it into an eased value, feeds that value to the trail and places the
 * head at that point. When the cursor reaches the end, the head callback fires and the trail's
 * tail callback is unlocked; the trail then reports tail arrival through TrailTailArrivedHandler,
 * which fires the tail callback.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Assets.Scripts.Mono.Session
{
    public class Trail : MonoBehaviour
    {
        public GameObject TrailHead;
        public GameObject BezierCurveHolder;
        /// <summary>
        /// Seconds for the head to cross the whole curve; Start turns it into a per-second cursor
        /// speed, so 0.5 gives 2 curve units per second.
        /// </summary>
        public float Duration = 0.5f;
        [HideInInspector] public BezierCurve Bc;
        private BezierCurveTrail m_BCTrail;

        public bool _easeIn;
        public bool _easeOut;

        public ParticleSystem _TrailParticle;

        private float _curvePercent; // Cursor on the bezier curve
        private float _relativeSpeed; // The speed of the cursor
        /// <summary>
        /// Eased cursor value used both for the head position and for the trail; it equals
        /// _curvePercent when neither easing flag is set.
        /// </summary>
        private float _easing;

        /// <summary>
        /// PlayInternal sets exactly one of _play and _reversePlay; TrailHeadArrived clears both,
        /// which stops Update from moving the head.
        /// </summary>
        private bool _play;
        private bool _reversePlay;

        private UnityAction _headArrivedCallback;
        private UnityAction _tailArrivedCallback;
		
        /// <summary>
        /// Also called from PlayInternal, so the components are resolved and the speed follows the
        /// current Duration even when a play starts before Unity's own Start.
        /// </summary>
        private void Start()
        {
            _relativeSpeed = 1.0f / Duration;

            Bc = BezierCurveHolder.GetComponent<BezierCurve>();
            if (Bc == null)
            {
                Debug.LogError("BezierCurve not found on GameObject : " + BezierCurveHolder.name);
            }
            m_BCTrail = TrailHead.GetComponent<BezierCurveTrail>();
            if (m_BCTrail != null)
            {
                m_BCTrail.enabled = true;
            }
            else
            {
                Debug.LogError("BCTrail not found on this object");
            }
        }

        private void Update()
        {
            // Refresh the position of head depending on the curve
            if (_play)
            {
                // With Duration 0.5 at 60 frames per second each frame adds about 0.033, so the
                // head arrives after about 30 frames.
                if (_curvePercent < 0.999f)
                {
                    _curvePercent += _relativeSpeed * Time.deltaTime;

                    // Both flags pick EaseInOut, a single flag picks its own cubic, and no flag
                    // leaves the motion linear.
                    if (!_easeIn && !_easeOut)
                    {
                        _easing = _curvePercent;
                    }
                    else if (_easeIn && _easeOut)
                    {
                        _easing = EaseInOut(0f, 1f, _curvePercent);
                    }
                    else if (_easeIn)
                    {
                        _easing = EaseIn(0f, 1f, _curvePercent);

                    }
                    else if (_easeOut)
                    {
                        _easing = EaseOut(0f, 1f, _curvePercent);
                    }

                    m_BCTrail.AddElement(_easing);

                }
                else
                {
                    // On the arrival frame the cursor and eased value are not advanced, so the
                    // head is placed again at the point from the previous step.
                    TrailHeadArrived();
                }
                TrailHead.transform.position = Bc.GetPointAt(_easing);
            }

            if (_reversePlay)
            {
                // Mirrors the forward pass counting down toward 0; with both easing flags set this
                // branch checks _easeIn first and so uses EaseIn.
                if (_curvePercent > 0.001f)
                {
                    _curvePercent -= _relativeSpeed * Time.deltaTime;

                    if (_easeIn)
                    {
                        _easing = EaseIn(0f, 1f, _curvePercent);
                    }
                    else if (_easeOut)
                    {
                        _easing = EaseOut(0f, 1f, _curvePercent);
                    }
                    else
                    {
                        _easing = _curvePercent;
                    }

                    // Like the forward pass, the trail gets the eased value the head moves by.
                    m_BCTrail.AddElement(_easing);

                }
                else
                {
                    TrailHeadArrived();
                }
                TrailHead.transform.position = Bc.GetPointAt(_easing);
            }
        }

        /// <summary>
        /// Cubic ease-in on the clamped input: 0.5 maps to 0.125, so motion starts slow and speeds
        /// up.
        /// </summary>
        private float EaseIn(float startValue, float endValue, float currentTime)
        {
            currentTime = Mathf.Clamp01(currentTime);
            float returnValue = startValue + (endValue - startValue) * Mathf.Pow(currentTime, 3.0f);
            return returnValue;
        }

        /// <summary>
        /// Cubic ease-out, (t-1)^3+1: 0.5 maps to 0.875, so motion starts fast and slows down.
        /// </summary>
        private float EaseOut(float startValue, float endValue, float currentTime)
        {
            currentTime = Mathf.Clamp01(currentTime);
            float returnValue = startValue + (endValue - startValue) * (Mathf.Pow((currentTime - 1.0f), 3.0f) + 1.0f);
            return returnValue;
        }

        /// <summary>
        /// Ease-in for the first half and ease-out for the second, meeting at 0.5; for example 0.25
        /// gives 0.0625 and 0.75 gives 0.9375.
        /// </summary>
        private float EaseInOut(float startValue, float endValue, float currentTime)
        {
            currentTime = Mathf.Clamp01(currentTime);
            float returnValue;
            float tmpCurrentValue = currentTime;
            tmpCurrentValue = tmpCurrentValue * 2.0f;
            if (currentTime < 0.5f)
            {
                returnValue = startValue + ((endValue - startValue) * Mathf.Pow(tmpCurrentValue, 3.0f) * 0.5f);
            }
            else
            {
                tmpCurrentValue = tmpCurrentValue - 2.0f;
                returnValue = startValue + (endValue - startValue) * 0.5f * (Mathf.Pow(tmpCurrentValue, 3.0f) + 2.0f);
            }

            return returnValue;
        }

        public void Play()
        {
            PlayInternal(null, null, false);
        }

        public void Play(UnityAction headArrivedCallback, UnityAction tailArrivedCallback)
        {
            PlayInternal(headArrivedCallback, tailArrivedCallback, false);
        }

        public void ReversePlay(UnityAction headArrivedCallback, UnityAction tailArrivedCallback)
        {
            PlayInternal(headArrivedCallback, tailArrivedCallback, true);
        }

        /// <summary>
        /// The head is snapped to the start point and the trail seeded with it before the flags are
        /// set, so the first Update continues from there; both stored callbacks are overwritten,
        /// dropping any unfired ones from an earlier play.
        /// </summary>
        private void PlayInternal(UnityAction headArrivedCallback, UnityAction tailArrivedCallback, bool reverse)
        {
            Start();

            _curvePercent = reverse ? 1f : 0f;
            TrailHead.transform.position = Bc.GetPointAt(_curvePercent);
            m_BCTrail.Reset();
            m_BCTrail.AddElement(_curvePercent);

            // Registered again on every play, so tail arrival always comes back through
            // TrailTailArrivedHandler.
            m_BCTrail.SetTailArrivedCallback(TrailTailArrivedHandler);

            // Play particle system on trail head
            if (_TrailParticle != null)
            {
                _TrailParticle.Play();
            }

            _play = !reverse;
            _reversePlay = reverse;

            _headArrivedCallback = headArrivedCallback;
            _tailArrivedCallback = tailArrivedCallback;
        }

        private void TrailHeadArrived()
        {
            _play = false;
            _reversePlay = false;
            // The trail is told to unlock its tail callback only here, after the head has stopped.
            m_BCTrail.UnlockTailCallback();

            if (_headArrivedCallback != null)
            {
                UnityAction headArrivedCallback = _headArrivedCallback;
                // Cleared before the call so a callback fires at most once per play, and a play it
                // starts keeps its own.
                _headArrivedCallback = null;
                headArrivedCallback();
            }
        }

        private void TrailTailArrivedHandler()
        {
            // The trail is reset before the tail callback runs, so a play started from that
            // callback begins on an emptied trail; the callback is cleared before it runs, as for
            // the head.
            m_BCTrail.Reset();

            if (_tailArrivedCallback != null)
            {
                UnityAction tailArrivedCallback = _tailArrivedCallback;
                _tailArrivedCallback = null;
                tailArrivedCallback();
            }
        }
    }
}
