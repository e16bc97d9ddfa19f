/*
 * Four values numbered from 0, with Unknown as the zero default.
 */
namespace Assets.Scripts
{
	public enum ELoginType
	{
		Unknown,
		Guest,
		Uplay,
		UplayFacebook,
	}
}
