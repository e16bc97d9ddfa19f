/*
 * Sends game log messages to Unity's Debug.Log.
 */
using UnityEngine;

namespace Assets.Scripts
{
    public static class Logger
    {
        public static void Log(string message)
        {
            Debug.Log(message);
        }
    }
}
