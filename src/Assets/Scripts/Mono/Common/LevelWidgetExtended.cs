/*
 * Shows a level number and a bar filled by the share of that level's experience already earned.
 * UpdateLevelWidget sets both at once and records the level that AnimateProgressBarTo then counts
 * up from, frame by frame, filling the bar, emptying it and raising the level until the target
 * level and share are reached.
 */
using System;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets.Scripts.Mono.Common
{
    /// <summary>
    /// A character's level and its progress bar toward the next level.
    /// </summary>
    public class LevelWidgetExtended : MonoBehaviour
    {
        /// <summary>
        /// The bar fills at this share of its length per second.
        /// </summary>
        private const float FillPerSecond = 1f;

        [SerializeField]
        private TextMeshProUGUI _levelText;
        [SerializeField]
        private Image _progressBar;

        private int _level;

        public event EventHandler LeveledUp;

        public void UpdateLevelWidget(int level, int xp)
        {
            // Later animations count up from this level, so call this before AnimateProgressBarTo.
            _level = level;
            _levelText.text = level.ToString();
            _progressBar.fillAmount = FillOf(level, xp);
        }

        /// <summary>
        /// Fills the bar up to the given level and experience, emptying it at each level passed.
        /// </summary>
        public void AnimateProgressBarTo(int level, int xp, UnityAction onComplete)
        {
            StartCoroutine(CoAnimateProgressBar(level, xp, onComplete));
        }

        private IEnumerator CoAnimateProgressBar(int level, int xp, UnityAction onComplete)
        {
            SoundManager.Instance.PlaySound(GameSound.EndGameXPLevelUpBarStart);
            // A bar already at or past the share at the target level ends the loop at once and is
            // not lowered. For example, going from level 3 at 0.5 to level 4 with 50 of 200 xp,
            // the bar reaches 1 after half a second, empties at level 4, then climbs to 0.25.
            while (_level < level || _progressBar.fillAmount < FillOf(level, xp))
            {
                float target = _level < level ? 1f : FillOf(level, xp);
                _progressBar.fillAmount = Mathf.MoveTowards(_progressBar.fillAmount, target, FillPerSecond * Time.deltaTime);
                if (_level < level && _progressBar.fillAmount >= 1f)
                {
                    _level++;
                    _levelText.text = _level.ToString();
                    _progressBar.fillAmount = 0f;
                    SoundManager.Instance.PlaySound(GameSound.EndGameXPLevelUpGainLevel);
                    if (LeveledUp != null)
                    {
                        LeveledUp(this, EventArgs.Empty);
                    }
                }
                yield return null;
            }
            SoundManager.Instance.PlaySound(GameSound.EndGameXPLevelUpBarStop);
            onComplete();
        }

        /// <summary>
        /// The levels table is read at level minus one, so the level must be 1 or more.
        /// </summary>
        private static float FillOf(int level, int xp)
        {
            return (float)xp / Globals.XpNeedToLevelUp(level);
        }
    }
}
