/*
 * Opt-in notification prompt steps; zero, the default value, means no step.
 */
namespace Assets.Scripts.NetworkClasses
{
    public enum OptinNotificationStepAnswer
    {
        None = 0,
        DailyVillain = 1,
        Settings = 2,
    }
}
