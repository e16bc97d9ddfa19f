/*
 * Checks the end-of-game screens by wiring each one by hand. A root object is made inactive, and
 * each private serialized field is set by name through Engine.SetField to a child built with
 * Child. The screen's public methods are then called in the order the game would call them.
 * EndGameModule goes from Init through the panel animation, sharing and skipping to the end of the
 * close animation; XpPopup is run frame by frame with Engine.RunUntil; CharacterUnlockedModule is
 * shown after a real tutorial game end has unlocked a class. Results are read back through
 * Animator flags, private fields and played sounds.
 */
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.DataHolders;
using Assets.Scripts.Mono;
using Assets.Scripts.Mono.Common;
using Assets.Scripts.Mono.Session;
using Assets.Scripts.Mono.Session.EndGame;
using Assets.Scripts.NetworkClasses;
using NodeMessaging.Remote;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class EndGameScreenTests : GameTest
    {
        /// <summary>
        /// Root of the screen under test, set anew by each test before Node or Field read it.
        /// </summary>
        private GameObject _root;

        /// <summary>
        /// Adds an empty child under _root and returns its game object, for fields that hold a
        /// GameObject rather than a component.
        /// </summary>
        private GameObject Node(string name)
        {
            return Child<Transform>(_root, name).gameObject;
        }

        private EndGameModule BuildEndGameModule()
        {
            // The widget's Rank text is made before its Stars text, so they are children 0 and 1;
            // the first test reads them by those indexes.
            var rankWidget = Engine.CreatePrefab("RankWidget").AddComponent<RankWidget>();
            Engine.SetField(rankWidget, "_rankText", Child<TextMeshProUGUI>(rankWidget.gameObject, "Rank"));
            Engine.SetField(rankWidget, "_starsText", Child<TextMeshProUGUI>(rankWidget.gameObject, "Stars"));

            // Kept inactive while the fields are wired, so every field is set before the object is
            // ever active.
            _root = new GameObject("EndGame");
            _root.SetActive(false);
            _root.AddComponent<Animator>();
            var module = _root.AddComponent<EndGameModule>();
            // Field names are looked up as strings here and in Field, so renaming a field in the
            // module is not caught by the compiler.
            Engine.SetField(module, "_skipScreenButton", Child<Button>(_root, "Skip"));
            Engine.SetField(module, "_winHeaderGameObject", Node("WinHeader"));
            Engine.SetField(module, "_loseHeaderGameObject", Node("LoseHeader"));
            Engine.SetField(module, "_windowBackGroundGameObject", Node("Background"));
            Engine.SetField(module, "_earnCurrencyGameObject", Node("Coins"));
            Engine.SetField(module, "_earnedCurrencyText", Child<TextMeshProUGUI>(_root, "CoinsText"));
            Engine.SetField(module, "_rankWidgetPrefab", rankWidget);
            Engine.SetField(module, "_rankWidgetHelper", Child<RectTransform>(_root, "RankHelper"));
            Engine.SetField(module, "_winFx", Child<ParticleSystem>(_root, "WinFx"));
            Engine.SetField(module, "_loseFx", Child<ParticleSystem>(_root, "LoseFx"));
            Engine.SetField(module, "_facebookShareButton", Child<Button>(_root, "Share"));
            return module;
        }

        /// <summary>
        /// Reads a private instance field of the EndGameModule on _root and casts it. An unknown
        /// name makes GetField give null, and GetValue then throws; a value of another type fails
        /// the cast.
        /// </summary>
        private T Field<T>(string name)
        {
            return (T)typeof(EndGameModule).GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(_root.GetComponent<EndGameModule>());
        }

        /// <summary>
        /// Before the game the player holds rankBefore with 2 stars, and after it rankAfter with 0
        /// stars. With 12 and 11, the widget should show 12 and 2, then 11 and 0.
        /// </summary>
        private static GameResultInfos Results(GameResult result, int rankBefore, int rankAfter, int coins = 0)
        {
            return new GameResultInfos
            {
                Result = result,
                CurrencyMainGain = coins,
                BeforeGameInfos = new PlayerRankInfos { Rank = rankBefore, Stars = 2 },
                AfterGameInfos = new PlayerRankInfos { Rank = rankAfter, Stars = 0, DisplayedPosition = 4 }
            };
        }

        /// <summary>
        /// The test takes the last name as the latest sound played.
        /// </summary>
        private static string[] PlayedSounds()
        {
            return SoundManager.Instance.GetComponent<AudioSource>().PlayedClips.Select(c => c.name).ToArray();
        }

        [Fact]
        public void EndGame_WonRankedGame_ShowsHeaderCoinsAndRank_SharesTheRank_AndSkipCloses()
        {
            // Only this EndGame test starts the game, and it alone reads sounds, a posted story
            // and a popup.
            StartGame();
            Menu.CurrentGameMode = GameMode.RankedFight;
            var module = BuildEndGameModule();
            bool skipped = false;
            // Must stay false until the close animation is reported ended.
            module.SkipScreenEvent = () => skipped = true;

            module.Init(Results(GameResult.Win, 12, 11, 40));

            var animator = _root.GetComponent<Animator>();
            Assert.True(Field<GameObject>("_winHeaderGameObject").activeSelf);
            Assert.False(Field<GameObject>("_loseHeaderGameObject").activeSelf);
            Assert.True(Field<GameObject>("_earnCurrencyGameObject").activeSelf);
            Assert.Equal("40", Field<TextMeshProUGUI>("_earnedCurrencyText").text);
            Assert.True(animator.GetBool("HasWin"));
            Assert.True(animator.GetBool("HasToDisplayPanel"));
            Assert.True(Field<ParticleSystem>("_winFx").isPlaying);
            Assert.False(Field<ParticleSystem>("_loseFx").isPlaying);
            var helper = Field<Transform>("_rankWidgetHelper");
            Assert.True(helper.gameObject.activeSelf);
            var widgetTexts = Enumerable.Range(0, 2).Select(i => helper.GetChild(0).GetChild(i).GetComponent<TextMeshProUGUI>()).ToArray();
            Assert.Equal(new[] { "12", "2" }, widgetTexts.Select(t => t.text));

            // Called by hand, as nothing here runs the panel animation; the widget moves to the
            // after-game values only once it is called.
            module.PanelAnimationCompleteHandler();
            Assert.Equal(new[] { "11", "0" }, widgetTexts.Select(t => t.text));
            Assert.Contains("RankRankRaise", PlayedSounds());

            var share = Field<Button>("_facebookShareButton");
            Assert.True(share.gameObject.activeSelf);
            // GameTest set Facebook to succeed, so sharing posts exactly one story, whose picture
            // is named after the new rank 11, and then shows a popup titled Done.
            share.onClick.Invoke();
            Assert.Equal("http://static.cdn.example/0052/shares/Rank/Rank_11.png", MSDK.FacebookStories.Single().Picture);
            Assert.Equal("Done", Find<GenericPopup>().Title);

            // Skipping only sets the Animator's close flag and plays the win result sound.
            // SkipScreenEvent waits for OnCloseAnimationEnded, so the skip itself is not the end
            // of the screen.
            Field<Button>("_skipScreenButton").onClick.Invoke();
            Assert.True(animator.GetBool("HasToClose"));
            Assert.Equal("ResultScreenWin", PlayedSounds().Last());
            Assert.False(skipped);
            module.OnCloseAnimationEnded();
            Assert.True(skipped);
        }

        [Fact]
        public void EndGame_LostUnrankedGameWithoutCoins_ShowsTheLoseHeaderOnly()
        {
            // The mode stays the Unknown set by GameTest, and with no coins the currency row is
            // hidden.
            var module = BuildEndGameModule();

            module.Init(Results(GameResult.Lose, 12, 11));

            Assert.True(Field<GameObject>("_loseHeaderGameObject").activeSelf);
            Assert.False(Field<GameObject>("_winHeaderGameObject").activeSelf);
            Assert.False(Field<GameObject>("_earnCurrencyGameObject").activeSelf);
            Assert.False(Field<Transform>("_rankWidgetHelper").gameObject.activeSelf);
            Assert.False(Field<Button>("_facebookShareButton").gameObject.activeSelf);
            Assert.True(_root.GetComponent<Animator>().GetBool("HasLose"));
            Assert.False(_root.GetComponent<Animator>().GetBool("HasToDisplayPanel"));
        }

        /// <summary>
        /// Every row expects the button hidden: wins with an unchanged rank, at 0 and at 5, and a
        /// loss that still went from 12 to 11.
        /// </summary>
        [Theory]
        [InlineData(GameResult.Win, 0, 0, false)]
        [InlineData(GameResult.Win, 5, 5, false)]
        [InlineData(GameResult.Lose, 12, 11, false)]
        public void EndGame_ShareButton_OnlyForAWonRankedGameThatImprovedOrReachedRankZero(GameResult result, int rankBefore, int rankAfter, bool shown)
        {
            Menu.CurrentGameMode = GameMode.RankedFight;
            var module = BuildEndGameModule();

            module.Init(Results(result, rankBefore, rankAfter));

            Assert.Equal(shown, Field<Button>("_facebookShareButton").gameObject.activeSelf);
        }

        [Fact]
        public void XpPopup_HintsTheNextReward_PlaysTheQueuedBonusWithVipSign_ThenAsksForATap()
        {
            // The level text is made first and the bar second, so the shown widget's children 0
            // and 1 are the text and the bar.
            var widget = Engine.CreatePrefab("LevelWidget").AddComponent<LevelWidgetExtended>();
            Engine.SetField(widget, "_levelText", Child<TextMeshProUGUI>(widget.gameObject, "Level"));
            Engine.SetField(widget, "_progressBar", Child<Image>(widget.gameObject, "Bar"));
            _root = new GameObject("XpPopup");
            _root.SetActive(false);
            _root.AddComponent<Animator>();
            var popup = _root.AddComponent<XpPopup>();
            var helper = Child<RectTransform>(_root, "WidgetHelper");
            var vipSign = Node("Vip");
            var hint = Child<TextMeshProUGUI>(_root, "NextReward");
            var tap = Node("Tap");
            var fireworks = Child<ParticleSystem>(_root, "Fireworks");
            Engine.SetField(popup, "_xpUpdatePrefab", widget);
            Engine.SetField(popup, "_xpUpdateHelper", helper);
            Engine.SetField(popup, "_vipSign", vipSign);
            Engine.SetField(popup, "_nextRewardText", hint);
            Engine.SetField(popup, "_tapToContinueText", tap);
            Engine.SetField(popup, "_winFx", fireworks);
            // Activated by hand, unlike the EndGame root, before the popup's frame-driven
            // animations start.
            _root.SetActive(true);

            popup.UpdateLevelWidget(4, 10);
            Assert.True(hint.gameObject.activeSelf);
            Assert.Equal("Next reward at level 5: <size=+42><sprite=1><sprite=2>", hint.text);

            // A step to level 5 with 40 xp is queued before the bar is sent to level 5 with 20.
            // The widget ends on the queued values, showing level 5 and a bar at 40 of 110.
            popup.EnqueueAnimation(5, 40);
            popup.AnimateProgressBarTo(5, 20);
            Assert.True(Engine.RunUntil(() => vipSign.activeSelf));
            Assert.True(fireworks.isPlaying);
            Assert.False(tap.activeSelf);
            // The tap text comes only after the VIP sign and fireworks, so this wait passes a
            // limit of 10 instead of the default.
            Assert.True(Engine.RunUntil(() => popup.IsTapTextActive(), 10f));

            var shownWidget = helper.GetChild(0);
            Assert.Equal("5", shownWidget.GetChild(0).GetComponent<TextMeshProUGUI>().text);
            Assert.Equal(40f / 110f, shownWidget.GetChild(1).GetComponent<Image>().fillAmount, 3);
        }

        [Fact]
        public void CharacterUnlocked_AfterMission3_ColoursEachClassFromTheProfile_AndMovesTheShineToTheNewClass()
        {
            NodeProfile profile = StartGame();
            Menu.CurrentGameMode = GameMode.Tutorial;
            Menu.CurrentTutorialMissionStartedArgs = new TutorialMissionStartedArgs { MissionNumber = 3 };
            // A real game end, with Player1 winning tutorial mission 3, unlocks the Knight in the
            // client profile before the screen is built.
            new GameEndProcessor(new NodeSession(profile, new NodeProfile())).Execute(ActorType.Player1, CharacterClassType.Ninja,
                CharacterClassType.Knight, new GameLostArgs(), 0, 0);
            Assert.True(Engine.RunUntil(() => Menu.ClientProfileSession.IsCharacterClassUnlocked(CharacterClassType.Knight)));
            _root = new GameObject("CharacterUnlocked");
            _root.SetActive(false);
            var module = _root.AddComponent<CharacterUnlockedModule>();
            var classes = new[] { CharacterClassType.Ninja, CharacterClassType.Knight, CharacterClassType.Wizard };
            // Areas sit 100 apart on x, so the shine's position tells which one it moved to; each
            // area's avatar is child 0 and its background child 1.
            var areas = classes.Select((characterClass, i) =>
            {
                var area = Child<CharacterLockIndicator>(_root, characterClass.ToString());
                area.transform.position = new Vector3(100f * i, 0f, 0f);
                Engine.SetField(area, "_characterClassType", characterClass);
                Engine.SetField(area, "_avatar", Child<Image>(area.gameObject, "Avatar"));
                Engine.SetField(area, "_background", Child<Image>(area.gameObject, "Background"));
                return area;
            }).ToArray();
            var shine = Node("Shine");
            Engine.SetField(module, "_characterAreas", areas);
            Engine.SetField(module, "_shineObject", shine);

            module.ShowUnlockedCharacter(CharacterClassType.Knight);

            Assert.True(_root.activeSelf);
            Image[] avatars = areas.Select(a => a.transform.GetChild(0).GetComponent<Image>()).ToArray();
            Image[] backgrounds = areas.Select(a => a.transform.GetChild(1).GetComponent<Image>()).ToArray();
            Assert.Equal(new[] { "Ninja", "Knight", "Wizard" }, avatars.Select(a => a.sprite.name));
            // For Ninja, the newly unlocked Knight and Wizard, backgrounds come out white, green
            // and grey, and avatars white, white and grey.
            Assert.Equal(new[] { Color.white, Color.green, Color.grey }, backgrounds.Select(b => b.color));
            Assert.Equal(new[] { Color.white, Color.white, Color.grey }, avatars.Select(a => a.color));
            Assert.Equal(areas[1].transform.position, shine.transform.position);
        }
    }
}
