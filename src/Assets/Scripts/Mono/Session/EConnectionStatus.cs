/*
 * Lists three connection states: online, lagging or offline.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Mono.Session
{
    public enum EConnectionStatus
    {
        Online,
        Lagging,
        Offline,
    }
}
