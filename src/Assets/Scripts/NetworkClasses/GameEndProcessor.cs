/*
 * Turns the end of a two-player game into per-player results for the session. Execute stores the
 * winner, classes, loss details and damage figures, builds a GameResultInfos for each profile,
 * marks one Win and the other Lose, and reports both to the NodeSession, winner first. In a
 * tutorial game not yet finished once, it also computes profile A's new XP and level for the
 * played class, looks up a level-up reward, and sends profile commands to collect that reward and
 * record the mission end. XP comes from the damage dealt, plus a bonus at low levels, and the
 * level is capped at 50.
 */
using System;
using NodeMessaging.Remote;
using UnityEngine;
using Object = System.Object;
using Random = System.Random;
using Assets.Scripts.DataHolders;
using Assets.Scripts.Localization;
using Assets.Scripts.Missions;

namespace Assets.Scripts.NetworkClasses
{
    /// <summary>
    /// Event payload that carries one player's GameResultInfos to the session's result listeners.
    /// </summary>
    public class GameResultArgs : EventArgs
    {
        private GameResultInfos _infos;

        public GameResultInfos Infos
        {
            get { return _infos; }
            set { _infos = value; }
        }
    }

    public class GameEndProcessor
    {
        private const Int32 MaxRetryCount = 3;

        private NodeSession _ns;
        private NodeProfile _profileA;
        private NodeProfile _profileB;
        /// <summary>
        /// Execute stores the game's parameters here, and the private helpers read these fields
        /// instead of taking arguments, so Execute must assign them first.
        /// </summary>
        private ActorType _winner;
        private CharacterClassType _winnerClass;
        private CharacterClassType _loserClass;
        private GameLostArgs _gameLostInfos;
        private Int32 _winnerSufferedDamage;
        private Int32 _loserSufferedDamage;

        private GameResultInfos _profileAGameResults;
        private GameResultInfos _profileBGameResults;
        private NodeProfileHistoryGame _historyGameA;
        private NodeProfileHistoryGame _historyGameB;
        private readonly MissionManager _missionManagerA;
        private readonly MissionManager _missionManagerB;

        /// <summary>
        /// The profiles and mission managers come from the session; Dispose later disposes those
        /// same profile objects, so they must not be used elsewhere afterwards.
        /// </summary>
        public GameEndProcessor(NodeSession ns)
        {
            _ns = ns;
            _profileA = ns.ProfileA;
            _profileB = ns.ProfileB;

            _missionManagerA = ns.MissionManagerA;
            _missionManagerB = ns.MissionManagerB;
        }

        /// <summary>
        /// A Player1 winner maps to profile A; any other winner value maps to profile B, and
        /// LoserGameResults takes the opposite one.
        /// </summary>
        private GameResultInfos WinnerGameResults
        {
            get { return _winner == ActorType.Player1 ? _profileAGameResults : _profileBGameResults; }
        }

        private GameResultInfos LoserGameResults
        {
            get { return _winner == ActorType.Player1 ? _profileBGameResults : _profileAGameResults; }
        }

        public void Dispose()
        {
            _ns = null;
            if (_profileA != null)
            {
                _profileA.Dispose();
                _profileA = null;
            }
            if (_profileB != null)
            {
                _profileB.Dispose();
                _profileB = null;
            }
            _profileAGameResults = null;
            _profileBGameResults = null;
            _historyGameA = null;
            _historyGameB = null;
        }

        public void Execute(ActorType winner, CharacterClassType winnerClass, CharacterClassType loserClass, GameLostArgs gameLostInfos, Int32 winnerSufferedDamage, Int32 loserSufferedDamage)
        {
            // Winner and loser mapping depends on _winner, so every field is set before the
            // results are built.
            _winner = winner;
            _winnerClass = winnerClass;
            _loserClass = loserClass;
            _gameLostInfos = gameLostInfos;
            _winnerSufferedDamage = winnerSufferedDamage;
            _loserSufferedDamage = loserSufferedDamage;
            UpdatePlayersDataBasedOnGameResolution();
        }

        private void UpdatePlayersDataBasedOnGameResolutionInLocal()
        {
            // Relies on the result objects created just before by
            // UpdatePlayersDataBasedOnGameResolution; with a Player1 winner, A gets Win and B gets
            // Lose.
            WinnerGameResults.Result = GameResult.Win;
            LoserGameResults.Result = GameResult.Lose;

            // The tutorial path handles only profile A's results, the Player1 side; both results
            // are still reported below in every case.
            if (Menu.IsTutorialGame() && !Menu.ClientProfileSession.HasFinishedTutorialOnce)
            {
                Int32 missionNumber = Menu.CurrentTutorialMissionStartedArgs.MissionNumber;
                GameResultInfos playerResults = _profileAGameResults;

                Boolean hasWon = playerResults.Result == GameResult.Win;

                if (hasWon)
                {
                    // On a win, the before-game values are read from the client profile for the
                    // winner's class, and the after-game values are then derived from them.
                    FillPlayerXpInfos(playerResults.BeforeGameXpInfos, true);
                    ComputeNewLevelAndXp(playerResults, hasWon, false);
                    FillPlayerLevelRewardOnClient(playerResults, hasWon);
                    // Mission number 3 also records the Knight class as unlocked in the result.
                    if (missionNumber == 3)
                    {
                        playerResults.UnlockedClass = CharacterClassType.Knight;
                    }

                    // The reward is collected only when the lookup returned an id other than -1.
                    if (playerResults.LevelUpRewardId != -1)
                    {
                        Menu.ClientProfileSession.RequestProfileCommand(
                            new CollectLevelRewardProfileCommand { LevelUpRewardId = playerResults.LevelUpRewardId },
                            LevelRewardCollectedHandler);
                    }
                }
                else
                {
                    // On a loss no XP is computed: the current client values go straight into
                    // AfterGameXpInfos, so the mission end notice carries them unchanged.
                    FillPlayerXpInfos(playerResults.AfterGameXpInfos, false);
                }

                // Sent on a win and a loss alike, carrying the after-game XP produced by whichever
                // branch ran.
                Menu.ClientProfileSession.RequestProfileCommand(new NotifyTutorialMissionEndProfileCommand
                {
                    MissionIndex = missionNumber,
                    Result = playerResults.Result,
                    XpInfos = playerResults.AfterGameXpInfos
                }, TutorialMissionEndModified);
            }


            // The winner's results are reported before the loser's.
            _ns.OnGameResultAvailable(new GameResultArgs { Infos = WinnerGameResults });
            _ns.OnGameResultAvailable(new GameResultArgs { Infos = LoserGameResults });
        }

        private void LevelRewardCollectedHandler(Object sender, NodeProfileEventArgs e)
        {
            // A failure is only logged; the command is not retried.
            if (!e.success)
            {
                Debug.LogError(e.errorCode + ": " + e.errorMessage);
            }
        }

        /// <summary>
        /// Writes only the array entries at the class's integer value, leaving the entries for
        /// other classes as they were.
        /// </summary>
        private void FillPlayerXpInfos(PlayerXpAndLevelInfos infos, Boolean hasWon)
        {
            CharacterClassType endedClass = hasWon ? _winnerClass : _loserClass;
            Int32 currentClassId = (Int32)endedClass;

            infos.Level[currentClassId] = Menu.GetLevelOfClass(endedClass);
            infos.XpInLevel[currentClassId] = Menu.GetXpInLevelOfClass(endedClass);
            infos.GlobalXp[currentClassId] = Menu.ClientProfileSession.Profile.Secured.globalXp[currentClassId];
        }

        private void TutorialMissionEndModified(Object sender, NodeProfileEventArgs e)
        {
            if (!e.success)
            {
                Debug.LogError(e.errorCode + ": " + e.errorMessage);
            }
        }

        #region LevelManagement
        /// <summary>
        /// Both after-game sets start as copies of the before-game arrays, so every other class
        /// keeps its values; then only the played class gains XP. The bonus set uses the ceiling of
        /// xp * 1.5 for VIPs, so 25 becomes 38; with isVip false, as called here, both sets end
        /// equal.
        /// </summary>
        private void ComputeNewLevelAndXp(GameResultInfos playerResults, Boolean hasWon, Boolean isVip)
        {
            PlayerXpAndLevelInfos afterXpInfos = playerResults.AfterGameXpInfos;
            PlayerXpAndLevelInfos afterXpInfosWithoutBonus = playerResults.AfterGameXpInfosWithoutBonus;

            Int32 classId = (Int32) (hasWon ? _winnerClass : _loserClass);
            Int32 currentLevel = playerResults.BeforeGameXpInfos.Level[classId];
            Int32 currentXpInLevel = playerResults.BeforeGameXpInfos.XpInLevel[classId];
            Int32 currentGlobalXp = playerResults.BeforeGameXpInfos.GlobalXp[classId];

            Int32 wonXp = CalculateWonXp(currentLevel, hasWon);
            Int32 wonXpWithBonus = isVip ? (Int32)Math.Ceiling(wonXp * 1.5f) : wonXp;

            Debug.Log("Character gained " + wonXpWithBonus + " xp !");

            //Copy at first the beforeGame values for all possibilities
            Array.Copy(playerResults.BeforeGameXpInfos.GlobalXp, afterXpInfosWithoutBonus.GlobalXp,
                       playerResults.BeforeGameXpInfos.GlobalXp.Length);
            Array.Copy(playerResults.BeforeGameXpInfos.XpInLevel, afterXpInfosWithoutBonus.XpInLevel,
                       playerResults.BeforeGameXpInfos.XpInLevel.Length);
            Array.Copy(playerResults.BeforeGameXpInfos.Level, afterXpInfosWithoutBonus.Level,
                       playerResults.BeforeGameXpInfos.Level.Length);

            Array.Copy(playerResults.BeforeGameXpInfos.GlobalXp, afterXpInfos.GlobalXp,
                       playerResults.BeforeGameXpInfos.GlobalXp.Length);
            Array.Copy(playerResults.BeforeGameXpInfos.XpInLevel, afterXpInfos.XpInLevel,
                       playerResults.BeforeGameXpInfos.XpInLevel.Length);
            Array.Copy(playerResults.BeforeGameXpInfos.Level, afterXpInfos.Level,
                        playerResults.BeforeGameXpInfos.Level.Length);

            // The no-bonus set receives the raw XP and the other set the XP with bonus, both
            // starting from the same before-game values.
            SetXpAndLevelInfo(afterXpInfosWithoutBonus, classId, currentGlobalXp, wonXp, currentXpInLevel, currentLevel);
            SetXpAndLevelInfo(afterXpInfos, classId, currentGlobalXp, wonXpWithBonus, currentXpInLevel, currentLevel);
        }

        /// <summary>
        /// Adds wonXp to the global and in-level XP, then levels up at most once: if the in-level
        /// XP reaches the threshold for currentLevel, the level rises by one and the threshold is
        /// subtracted. Example: level 3 with 90 XP in level, 40 won and a threshold of 100 gives
        /// level 4 with 30 XP; leftover XP is kept even if it passes the next threshold.
        /// </summary>
        private static void SetXpAndLevelInfo(PlayerXpAndLevelInfos playerXpAndLevelInfos, Int32 classId, Int32 currentGlobalXp, Int32 wonXp,
                                       Int32 currentXp, Int32 currentLevel)
        {
            playerXpAndLevelInfos.GlobalXp[classId] = currentGlobalXp + wonXp;
            playerXpAndLevelInfos.XpInLevel[classId] = currentXp + wonXp;
            playerXpAndLevelInfos.Level[classId] = currentLevel;

            Int32 xpNeedToLevelUp = Globals.XpNeedToLevelUp(currentLevel);
            Debug.Log("XP need to level up : " + xpNeedToLevelUp);
            if (playerXpAndLevelInfos.XpInLevel[classId] >= xpNeedToLevelUp)
            {
                playerXpAndLevelInfos.Level[classId]++;
                playerXpAndLevelInfos.XpInLevel[classId] -= xpNeedToLevelUp;
                Debug.Log("Character has level up !");
                Debug.Log("Character level :" + playerXpAndLevelInfos.Level[classId]);
            }
            // The level is capped at 50; if the XP had reached the threshold, the in-level XP is
            // pinned one below it, so a threshold of 500 gives 499. Global XP is not capped.
            if (playerXpAndLevelInfos.Level[classId] > 50)
            {
                Debug.Log("Character leveled to max. Resetting to max level.");
                playerXpAndLevelInfos.Level[classId] = 50;
                if (currentXp + wonXp >= xpNeedToLevelUp)
                {
                    playerXpAndLevelInfos.XpInLevel[classId] = xpNeedToLevelUp -1;
                }
            }
        }

        /// <summary>
        /// Winners get 20 plus the damage the loser suffered, and losers get the damage the winner
        /// suffered. Levels 1 to 5 add 20, 15, 8, 6 or 3, and higher levels add nothing. Example: a
        /// win at level 2 where the loser took 30 damage gives 20 + 30 + 15 = 65.
        /// </summary>
        private Int32 CalculateWonXp(Int32 currentLevel, Boolean hasWon)
        {
            Int32 wonXp = hasWon ? 20 + _loserSufferedDamage : _winnerSufferedDamage;
            switch (currentLevel)
            {
                case 1:
                    wonXp += 20;
                    break;
                case 2:
                    wonXp += 15;
                    break;
                case 3:
                    wonXp += 8;
                    break;
                case 4:
                    wonXp += 6;
                    break;
                case 5:
                    wonXp += 3;
                    break;
            }
            return wonXp;
        }
        #endregion

        #region Rewards
        /// <summary>
        /// Looks up a LevelUp reward id for the class that played; the caller collects it only when
        /// the id is not -1.
        /// </summary>
        private void FillPlayerLevelRewardOnClient(GameResultInfos result, Boolean hasWon)
        {
            var endedClass = hasWon ? _winnerClass : _loserClass;
            result.LevelUpRewardId = RewardManager.GetRewardId(TaskType.LevelUp, result, endedClass);
        }
        #endregion
        
        #region GameEnded

        /// <summary>
        /// Both results share the loss cause and error flag from the GameLostArgs, and they are
        /// rebuilt on every Execute, so earlier results are replaced.
        /// </summary>
        private void UpdatePlayersDataBasedOnGameResolution()
        {
            _profileAGameResults = new GameResultInfos
            {
                Player = ActorType.Player1,
                Cause = _gameLostInfos.Cause,
                ErrorOccured = _gameLostInfos.InternalError
            };

            _profileBGameResults = new GameResultInfos
            {
                Player = ActorType.Player2,
                Cause = _gameLostInfos.Cause,
                ErrorOccured = _gameLostInfos.InternalError
            };

            _historyGameA = new NodeProfileHistoryGame();
            _historyGameB = new NodeProfileHistoryGame();

            UpdatePlayersDataBasedOnGameResolutionInLocal();
        }
        #endregion
    }
}
