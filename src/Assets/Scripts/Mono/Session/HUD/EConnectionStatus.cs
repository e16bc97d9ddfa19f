/*
 * Three values: Online is 0, Lagging is 1 and Offline is 2.
 */
namespace Assets.Scripts.Mono.Session.HUD
{
	public enum EConnectionStatus
	{
		Online,
		Lagging,
		Offline
	}
}
