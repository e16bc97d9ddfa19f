/*
 * Answers to a notification opt-in prompt; zero, the enum default, means no answer.
 */
namespace Assets.Scripts.NetworkClasses
{
    public enum OptinNotificationOutcomeAnswer
    {
        None = 0,
        Ok = 1,
        NotNow = 2,
        DontAllow = 3,
    }
}
