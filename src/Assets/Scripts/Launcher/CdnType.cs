/*
 * Two internal values: AssetBundle is 0 and Data is 1.
 */
namespace Assets.Scripts.Launcher
{
	internal enum CdnType
	{
		AssetBundle,
		Data
	}
}
