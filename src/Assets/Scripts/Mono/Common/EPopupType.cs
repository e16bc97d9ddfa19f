/*
 * Lists popup kinds; Info is 0, so it is the default.
 */
namespace Assets.Scripts.Mono.Common
{
    public enum EPopupType
    {
        Info,
        Alert,
        Confirm
    }
}
