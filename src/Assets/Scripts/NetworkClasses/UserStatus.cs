/*
 * Presence states for a user; zero, the enum default, means unknown.
 */
namespace Assets.Scripts.NetworkClasses
{
    public enum UserStatus
    {
        Unknown = 0,
        Online = 1,
        Offline = 2,
        InGame = 3,
        InMatchmaking = 4,
    }
}
