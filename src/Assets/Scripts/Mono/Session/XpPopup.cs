/*
 * Drives a popup that creates a level widget under a helper transform, shows the level with a hint
 * about the next level's rewards, and animates the progress bar. A second, bonus animation can be
 * queued with EnqueueAnimation; when the first finishes, the VIP sign appears and the bonus plays
 * after a one-second delay, otherwise the tap-to-continue text is shown. Each level-up raised by
 * the widget plays the fireworks effect. AnimateIn and AnimateOut fire Animator triggers and keep
 * a callback that OnAnimationEnded runs once.
 */
using Assets.Scripts.DataHolders;

using Assets.Scripts.Localization;

using Assets.Scripts.Mono.Common;

using System.Collections;

using TMPro;

using UnityEngine;
using UnityEngine.Events;

namespace Assets.Scripts.Mono.Session
{
    public class XpPopup : MonoBehaviour
    {
        private const string IconAsString = "<sprite={0}>";
        private const string InitialIconString = "<size=+42>";
        [SerializeField]
        private LevelWidgetExtended _xpUpdatePrefab;
        [SerializeField]
        private RectTransform _xpUpdateHelper;

        [SerializeField]
        private GameObject _vipSign;

        [SerializeField]
        private TextMeshProUGUI _nextRewardText;

        [SerializeField]
        private GameObject _tapToContinueText;

        [SerializeField]
        private ParticleSystem _winFx;

        private LevelWidgetExtended _xpWidget;

        private UnityAction _callbackAction;    //Called when animation end

        /// <summary>
        /// -1 means no bonus animation is queued; ProgressbarAnimationCompleteHandler needs both
        /// values set and resets them to -1 after starting the bonus.
        /// </summary>
        private int _secondAnimLevel = -1;
        private int _secondAnimXp = -1;

        private void Awake()
        {
            Initialize();
        }

        /// <summary>
        /// Public as well as run from Awake; each call instantiates another widget and hides the
        /// VIP sign, tap text and reward hint.
        /// </summary>
        public void Initialize()
        {
            _xpWidget = Instantiate(_xpUpdatePrefab);
            _xpWidget.GetComponent<RectTransform>().SetParentAsRectOrigin(_xpUpdateHelper);
            _vipSign.SetActive(false);
            _tapToContinueText.SetActive(false);
            _nextRewardText.gameObject.SetActive(false);
        }

        public void UpdateLevelWidget(int level, int xp)
        {
            _xpWidget.UpdateLevelWidget(level, xp);
            ShowNextRewardText(level);
        }

        public void AnimateProgressBarTo(int level, int xp)
        {
            _xpWidget.AnimateProgressBarTo(level, xp, ProgressbarAnimationCompleteHandler);
            // Removed first, so a chained bonus animation does not subscribe it twice.
            _xpWidget.LeveledUp -= LevelUpHandler;
            _xpWidget.LeveledUp += LevelUpHandler;
        }

        private void LevelUpHandler(object sender, System.EventArgs e)
        {
            PlayFireworksFx();
        }

        public void EnqueueAnimation(int level, int xp)
        {
            _secondAnimLevel = level;
            _secondAnimXp = xp;
        }

        private void ProgressbarAnimationCompleteHandler()
        {
            // The queue is cleared right after the coroutine starts, so the bonus plays once and
            // its own completion reaches the else branch and shows the tap text.
            if (_secondAnimLevel != -1 && _secondAnimXp != -1)
            {
                DisplayVipSign();
                StartCoroutine(AnimateBonus(_secondAnimLevel, _secondAnimXp));
                _secondAnimLevel = -1;
                _secondAnimXp = -1;
            }
            else
            {
                _tapToContinueText.SetActive(true);
            }
        }

        private void PlayFireworksFx()
        {
            if (_winFx != null)
            {
                _winFx.Play();
            }
        }

        private void DisplayVipSign()
        {
            _vipSign.SetActive(true);
        }

        private IEnumerator AnimateBonus(int level, int xp)
        {
            yield return new WaitForSeconds(1.0f);
            AnimateProgressBarTo(level, xp);
        }

        private void ShowNextRewardText(int currentLevel)
        {
            // Looks up the task for the level after the current one; when none is found the hint
            // is left as it was.
            TaskHolder nextRewardTask = Globals.TasksDatabase.FindNextLevelTask(currentLevel + 1);

            if (nextRewardTask != null)
            {
                int nextRewardLevel = nextRewardTask.TaskParameters.MinValue;

                // Builds one sprite tag per reward after the size tag; rewards with icon ids 3 and
                // 7 give "<size=+42><sprite=3><sprite=7>".
                string iconsString = InitialIconString;

                foreach (TaskRewardParameterHolder reward in nextRewardTask.RewardList)
                {
                    int iconID = RewardManager.GetIconIdInSpriteSheet(reward.RewardType);
                    iconsString += string.Format(IconAsString, iconID.ToString());
                }

                _nextRewardText.gameObject.SetActive(true);
                _nextRewardText.text = Strings.GetFormat(StringID.INGAME_DESC_NEXT_REWARD_HINT, new[] { nextRewardLevel.ToString(), iconsString });
            }
        }

        public bool IsTapTextActive()
        {
            return _tapToContinueText.activeSelf;
        }

        /// <summary>
        /// Each call replaces the stored callback, so OnAnimationEnded runs only the one from the
        /// latest AnimateIn or AnimateOut.
        /// </summary>
        public void AnimateIn(UnityAction animationCallback)
        {
            gameObject.GetComponent<Animator>().SetTrigger("BeginAnimation");
            _callbackAction = animationCallback;
        }

        public void AnimateOut(UnityAction animationCallback)
        {
            gameObject.GetComponent<Animator>().SetTrigger("HasToClose");
            _callbackAction = animationCallback;
        }

        /// <summary>
        /// Runs the stored callback and then clears it, so each stored callback runs once.
        /// </summary>
        public void OnAnimationEnded()
        {
            _callbackAction();
            _callbackAction = null;
        }

        public void OnStartPanelApparitation()
		{
            SoundManager.Instance.PlaySound(GameSound.EndGamePanelXpSub);
        }
    }

}
