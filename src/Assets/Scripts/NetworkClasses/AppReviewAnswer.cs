/*
 * Four values numbered from 0, with None as the zero default.
 */
namespace Assets.Scripts.NetworkClasses
{
	public enum AppreviewAnswer
	{
		None,
		Ok,
		NotNow,
		Never,
	}
}
