/*
 * Holds the game settings, read as JSON from the Resources text asset "settings". getCurrent
 * parses them on its first call and returns that same instance afterwards.
 */
using System;
using UnityEngine;

namespace Assets.Scripts
{
    /// <summary>
    /// The game's settings, read once from Resources/settings.
    /// </summary>
    [Serializable]
    public class Config
    {
        public string serverUrl;
        public bool speedyLocalNotif;

        private static Config _current;

        public static Config getCurrent()
        {
            if (_current == null)
            {
                _current = JsonUtility.FromJson<Config>(Resources.Load<TextAsset>("settings").text);
            }
            return _current;
        }
    }

    /// <summary>
    /// Program passes this version and region to the game server it creates.
    /// </summary>
    public static class BuildInfo
    {
        public const string VERSION = "1.0.0";
        public const string REGION = "WW";
    }
}
