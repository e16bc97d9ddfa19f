/*
 * Two internal values: Instantiated is 0 and Ready is 1.
 */
namespace Assets.Scripts.Mono.AssetsLoading
{
	internal enum PatchManifestState
	{
		Instantiated,
		Ready
	}
}
