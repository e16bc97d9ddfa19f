using System;
using Assets.Scripts.DataHolders;
using Assets.Scripts.Mono.Common;
using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif
using UnityEngine.UI;
using TMPro;

namespace Assets.Scripts.Mono
{
    public class EndGameModule : UIBase
    {
        [SerializeField]
        private Button _skipScreenButton;
        [SerializeField]
        private GameObject _winHeaderGameObject;
        [SerializeField]
        private GameObject _loseHeaderGameObject;
        [SerializeField]
        private GameObject _windowBackGroundGameObject;
        [SerializeField]
        private GameObject _earnCurrencyGameObject;
        [SerializeField]
        private TextMeshProUGUI _earnedCurrencyText;
        [SerializeField]
        private RankWidget _rankWidgetPrefab;
        [SerializeField]
        private Transform _rankWidgetHelper;
        [SerializeField]
        private ParticleSystem _winFx;
        [SerializeField]
        private ParticleSystem _loseFx;
        [SerializeField]
        private Button _facebookShareButton;

        private RankWidget _rankWidget;
        private GameResultInfos _gameResultInfos;
        private bool _isWithPanel;

        private bool WasRankedGame
        {
            get { return Menu.CurrentGameMode == GameMode.RankedFight; }
        }

        public Action SkipScreenEvent { get; set; }

        //--------------------------------------------------------------------
        #region Start
        void Awake()
        {
            _earnCurrencyGameObject.SetActive(false);
        }
        #endregion
        //--------------------------------------------------------------------
        #region + Get score panel
        public void Init(GameResultInfos gameResultInfos)
        {
            _facebookShareButton.gameObject.SetActive(false);

            // Display Game:
            gameObject.SetActive(true);

            _gameResultInfos = gameResultInfos;

            HandleHeaderZone();

            HandleCoinRewardZone();

            HandleRankWidgetZone();

            gameObject.GetComponent<Animator>().SetTrigger(HasWon ? "HasWin" : "HasLose");

            if (HasWon)
                _winFx.Play();
            else
                _loseFx.Play();
        }

        private void InitRankWidget()
        {
            if (_rankWidget != null)
                Destroy(_rankWidget.gameObject);
            _rankWidget = Instantiate(_rankWidgetPrefab);
            _rankWidget.transform.SetParentAsOrigin(_rankWidgetHelper);

            EnableFacebookShareForRank();
        }

        private void EnableFacebookShareForRank()
        {
            bool hasImprovedRank = _gameResultInfos.AfterGameInfos.Rank < _gameResultInfos.BeforeGameInfos.Rank;
            bool reached50starsForFirstTime = _gameResultInfos.AfterGameInfos.Rank == 0 && _gameResultInfos.BeforeGameInfos.Rank != 0;
            _facebookShareButton.gameObject.SetActive(HasWon && (reached50starsForFirstTime || hasImprovedRank));
        }

        private void HandleRankWidgetZone()
        {
            if (WasRankedGame)
            {
                InitRankWidget();
                _rankWidgetHelper.gameObject.SetActive(true);
                _rankWidget.InitWithStars(_gameResultInfos.BeforeGameInfos.Rank,
                    _gameResultInfos.BeforeGameInfos.Stars, _gameResultInfos.BeforeGameInfos.DisplayedPosition);

                _isWithPanel = true;
                gameObject.GetComponent<Animator>().SetTrigger("HasToDisplayPanel");
            }
            else
            {
                _rankWidgetHelper.gameObject.SetActive(false);
            }
        }

        private void HandleCoinRewardZone()
        {
            _earnedCurrencyText.text = _gameResultInfos.CurrencyMainGain.ToString();
            var hasWinCoin = _gameResultInfos.CurrencyMainGain != 0;
            if (hasWinCoin)
            {
                _windowBackGroundGameObject.SetActive(true);

                _isWithPanel = true;
                _earnCurrencyGameObject.SetActive(true);
                gameObject.GetComponent<Animator>().SetTrigger("HasToDisplayPanel");
            }
            else
            {
                _isWithPanel = false;
                _earnCurrencyGameObject.SetActive(false);
            }
        }

        private void HandleHeaderZone()
        {
            _winHeaderGameObject.SetActive(false);
            _loseHeaderGameObject.SetActive(false);
            bool hasWon = _gameResultInfos.Result == GameResult.Win;

            if (hasWon)
                _winHeaderGameObject.SetActive(true);
            else
                _loseHeaderGameObject.SetActive(true);
        }
        #endregion
        //--------------------------------------------------------------------
        #region Coin wheel
        public void PanelAnimationCompleteHandler()
        {
            if (WasRankedGame)
            {
                _rankWidget.LaunchAnimation(_gameResultInfos.AfterGameInfos.Rank, _gameResultInfos.AfterGameInfos.Stars,
                    _gameResultInfos.AfterGameInfos.DisplayedPosition);
            }
        }
        #endregion
        //--------------------------------------------------------------------
        #region Button event

        private void OnEnable()
        {
            if (_skipScreenButton != null)
            {
                _skipScreenButton.onClick.AddListener(SkipScreenButtonHandler);
            }
            _facebookShareButton.onClick.AddListener(OnFacebookShareClicked);
        }

        private void OnDisable()
        {
            if (_skipScreenButton != null)
            {
                _skipScreenButton.onClick.RemoveListener(SkipScreenButtonHandler);
            }
            _facebookShareButton.onClick.RemoveListener(OnFacebookShareClicked);
        }

        private void SkipScreenButtonHandler()
        {
            _windowBackGroundGameObject.SetActive(_isWithPanel);
            gameObject.GetComponent<Animator>().SetTrigger("HasToClose");
            SoundManager.Instance.PlaySound(HasWon ? GameSound.ResultScreenWin : GameSound.ResultScreenLose);
        }

        public void OnStartPanelApparition()
        {
            SoundManager.Instance.PlaySound(HasWon ? GameSound.ResultScreenWinAppear : GameSound.ResultScreenLoseAppear);
        }

        public void OnCloseAnimationEnded()
        {
            // Reset game
            if (SkipScreenEvent != null)
            {
                SkipScreenEvent();
            }
        }

        #endregion

        private void OnFacebookShareClicked()
        {
            SoundManager.Instance.PlaySound(GameSound.UIMainButton);
            FacebookShare.ShareRankEarned(_gameResultInfos.AfterGameInfos.Rank, _gameResultInfos.AfterGameInfos.DisplayedPosition);
        }

        private bool HasWon
        {
            get { return _gameResultInfos != null && _gameResultInfos.Result == GameResult.Win; }
        }
    }
}
