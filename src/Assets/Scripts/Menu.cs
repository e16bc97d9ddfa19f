/*
 * Holds static state the menus share: the profile session, the current game mode and the tutorial
 * mission arguments. Nothing here resets them; Program replaces ClientProfileSession itself
 * between runs.
 */
using System;
using Assets.Scripts.DataHolders;
using Assets.Scripts.NetworkClasses;

namespace Assets.Scripts
{
    /// <summary>
    /// What the menus share: the player's session and the game being played.
    /// </summary>
    public static class Menu
    {
        public static ProfileSession ClientProfileSession { get; set; } = new ProfileSession();
        public static GameMode CurrentGameMode { get; set; }
        public static TutorialMissionStartedArgs CurrentTutorialMissionStartedArgs { get; set; }

        public static bool IsTutorialGame()
        {
            return CurrentGameMode == GameMode.Tutorial;
        }

        public static int GetLevelOfClass(CharacterClassType characterClass)
        {
            // Indexes the secured per-class array by the enum value. It throws while the profile
            // is still null or if the array is shorter than that index.
            return ClientProfileSession.Profile.Secured.level[(int)characterClass];
        }

        public static int GetXpInLevelOfClass(CharacterClassType characterClass)
        {
            return ClientProfileSession.Profile.Secured.xpInLevel[(int)characterClass];
        }
    }

    public class TutorialMissionStartedArgs : EventArgs
    {
        public int MissionNumber { get; set; }
    }
}
