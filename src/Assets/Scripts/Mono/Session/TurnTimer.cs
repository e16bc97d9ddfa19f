/*
 * Shows turn time running out by lerping the renderer material's _Cutoff from _startValue to
 * _endValue as elapsed time grows; with the defaults, 15 of 30 seconds left gives 0.525.
 */
using UnityEngine;

namespace Assets.Scripts.Mono.Session
{
    public class TurnTimer : MonoBehaviour
    {
        [SerializeField]
        private float _startValue = 0.95f;
        [SerializeField]
        private float _endValue = 0.1f;

        public void Display(float remainingTime, float totalTime)
        {
            var currentValue = Mathf.Lerp(_startValue, _endValue, (totalTime - remainingTime) / totalTime);
            transform.GetComponent<Renderer>().material.SetFloat("_Cutoff", currentValue);

            // The timer sound plays on each call once any time has elapsed.
            if (!Mathf.Approximately(currentValue, _startValue))
            {
                SoundManager.Instance.PlaySound(GameSound.GameSessionStartTimer);
            }
        }
    }
}
