/*
 * Runs GameEndProcessor on a started game's profile and checks the GameResultInfos that the
 * session raises, then logs in again to see what was kept. Each Execute passes Ninja and Knight as
 * the two classes and a concede as the cause. The results it raises are appended to _results, with
 * the winner's first and the loser's second for each call. Tutorial tests put the mode and mission
 * number into Menu before calling Execute.
 */
using System.Collections.Generic;
using Assets.Scripts;
using Assets.Scripts.DataHolders;
using Assets.Scripts.NetworkClasses;
using NodeMessaging.Remote;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class GameEndTests : GameTest
    {
        /// <summary>
        /// Index of the Ninja class into the per-class arrays such as level, xpInLevel and
        /// GlobalXp.
        /// </summary>
        private const int Ninja = (int)CharacterClassType.Ninja;

        /// <summary>
        /// Shared by every Execute in a test, so the results of a second call follow those of the
        /// first, at indexes 2 and 3.
        /// </summary>
        private readonly List<GameResultInfos> _results = new List<GameResultInfos>();

        private void Execute(NodeProfile profile, ActorType winner, int winnerSufferedDamage, int loserSufferedDamage)
        {
            var session = new NodeSession(profile, new NodeProfile());
            session.GameResultAvailable += (sender, args) => _results.Add(args.Infos);
            new GameEndProcessor(session).Execute(winner, CharacterClassType.Ninja, CharacterClassType.Knight,
                new GameLostArgs { Cause = GameLostCause.Concede }, winnerSufferedDamage, loserSufferedDamage);
        }

        private void StartTutorialMission(int missionNumber)
        {
            Menu.CurrentGameMode = GameMode.Tutorial;
            Menu.CurrentTutorialMissionStartedArgs = new TutorialMissionStartedArgs { MissionNumber = missionNumber };
        }

        [Fact]
        public void FirstTutorialWinOfMission3_GivesXp_LevelsUp_UnlocksTheKnight_CollectsTheReward_AndReportsTheMission()
        {
            NodeProfile profile = StartGame();
            StartTutorialMission(3);

            Execute(profile, ActorType.Player1, 5, 30);

            Assert.Equal(2, _results.Count);
            GameResultInfos winner = _results[0];
            Assert.Equal(ActorType.Player1, winner.Player);
            Assert.Equal(GameResult.Win, winner.Result);
            Assert.Equal(GameLostCause.Concede, winner.Cause);
            // 20 for the win, the loser's 30 damage and 20 at level 1: the 70 that level 1 needs.
            Assert.Equal(70, winner.AfterGameXpInfos.GlobalXp[Ninja]);
            Assert.Equal(2, winner.AfterGameXpInfos.Level[Ninja]);
            Assert.Equal(0, winner.AfterGameXpInfos.XpInLevel[Ninja]);
            Assert.Equal(1, winner.BeforeGameXpInfos.Level[Ninja]);
            Assert.Equal(501, winner.LevelUpRewardId);
            Assert.Equal(CharacterClassType.Knight, winner.UnlockedClass);
            Assert.Equal(ActorType.Player2, _results[1].Player);
            Assert.Equal(GameResult.Lose, _results[1].Result);

            // Frames are run before the unlock is checked on the profile and before the login
            // reads the saved level back.
            Engine.RunFrames(5);
            Assert.Contains(CharacterClassType.Knight, profile.UnlockedClasses);
            NodeProfile again = LogInAgain();
            Assert.Equal(2, again.Secured.level[Ninja]);
            Assert.Contains(CharacterClassType.Knight, again.UnlockedClasses);
            NodeProfileEventArgs collectAgain = null;
            // Claiming reward 501 again fails with INVALID_REWARD_CLAIM, which shows the game end
            // already collected it.
            Menu.ClientProfileSession.RequestProfileCommand(new CollectLevelRewardProfileCommand { LevelUpRewardId = 501 }, (sender, args) => collectAgain = args);
            Assert.True(Engine.RunUntil(() => collectAgain != null));
            Assert.Equal((int)NOSEC.INVALID_REWARD_CLAIM, collectAgain.errorCode);
        }

        [Fact]
        public void TwoTutorialWinsInARow_CarryTheXp_AndTheOtherClassesKeepTheirLevels()
        {
            NodeProfile profile = StartGame();
            StartTutorialMission(1);

            Execute(profile, ActorType.Player1, 0, 10);
            // The first win gives 20, plus 10 damage, plus 20 at level 1, which is 50. Waiting for
            // the client to report that value means the second game adds to it, reaching 100,
            // which passes the 70 of level 1 and leaves 30 in level 2.
            Assert.True(Engine.RunUntil(() => Menu.GetXpInLevelOfClass(CharacterClassType.Ninja) == 50));
            Execute(profile, ActorType.Player1, 0, 10);

            Assert.Equal(2, _results[2].AfterGameXpInfos.Level[Ninja]);
            Assert.Equal(30, _results[2].AfterGameXpInfos.XpInLevel[Ninja]);
            Assert.Equal(100, _results[2].AfterGameXpInfos.GlobalXp[Ninja]);
            Assert.Equal(501, _results[2].LevelUpRewardId);
            // Mission 1 unlocks no class, unlike mission 3.
            Assert.DoesNotContain(CharacterClassType.Knight, profile.UnlockedClasses);
            Engine.RunFrames(5);
            NodeProfile again = LogInAgain();
            Assert.Equal(new[] { 2, 30, 100 }, new[] { again.Secured.level[Ninja], again.Secured.xpInLevel[Ninja], again.Secured.globalXp[Ninja] });
            // Wizard, untouched, stays at level 1.
            Assert.Equal(1, again.Secured.level[(int)CharacterClassType.Wizard]);
        }

        [Theory]
        [InlineData(1, 60, 0, 2, 30, 501)]      // the rest carries into the next level
        [InlineData(2, 0, 500, 3, 455, 502)]    // one level-up at most
        [InlineData(3, 80, 0, 4, 18, -1)]       // no reward at level 4
        [InlineData(50, 0, 2000, 50, 559, -1)]  // capped at 50, one below what level 50 needs
        public void TutorialWinXp_FollowsTheLevelRules(int level, int xpInLevel, int loserSufferedDamage, int expectedLevel, int expectedXp, int expectedReward)
        {
            NodeProfile profile = StartGame();
            // Set on the profile before the game ends. In the first row, 60 held, plus 20 for the
            // win, no damage and 20 at level 1 make 100, which is 30 past the 70 that level 1
            // needs, with reward 501 for reaching level 2.
            profile.Secured.level[Ninja] = level;
            profile.Secured.xpInLevel[Ninja] = xpInLevel;
            StartTutorialMission(1);

            Execute(profile, ActorType.Player1, 0, loserSufferedDamage);

            Assert.Equal(expectedLevel, _results[0].AfterGameXpInfos.Level[Ninja]);
            Assert.Equal(expectedXp, _results[0].AfterGameXpInfos.XpInLevel[Ninja]);
            Assert.Equal(expectedReward, _results[0].LevelUpRewardId);
            Assert.Equal(CharacterClassType.None, _results[0].UnlockedClass);
        }

        [Fact]
        public void TutorialLoss_KeepsTheXp_AndOtherGamesGiveWinAndLoseOnly()
        {
            NodeProfile profile = StartGame();
            profile.Secured.level[(int)CharacterClassType.Knight] = 4;
            StartTutorialMission(3);

            // Player2 wins, so the second result is Player1's loss. The Knight level set above
            // comes back as 4, and no class unlocks, even at mission 3.
            Execute(profile, ActorType.Player2, 0, 30);

            GameResultInfos player = _results[1];
            Assert.Equal(ActorType.Player1, player.Player);
            Assert.Equal(GameResult.Lose, player.Result);
            Assert.Equal(4, player.AfterGameXpInfos.Level[(int)CharacterClassType.Knight]);
            Assert.Equal(CharacterClassType.None, player.UnlockedClass);

            Menu.CurrentGameMode = GameMode.RankedFight;
            // Cleared so that index 0 is this ranked game's winner again.
            _results.Clear();
            Execute(profile, ActorType.Player1, 0, 30);
            Assert.Equal(GameResult.Win, _results[0].Result);
            // Outside the tutorial the winner gets a Win but level 0 in AfterGameXpInfos, and
            // after logging in again the saved Ninja level is still 1.
            Assert.Equal(0, _results[0].AfterGameXpInfos.Level[Ninja]);

            Engine.RunFrames(5);
            Assert.Equal(1, LogInAgain().Secured.level[Ninja]);
        }
    }
}
