/*
 * Declares three void callback types invoked with bundle or asset loading results.
 */
namespace Assets.Scripts.Mono.AssetsLoading {

  public delegate void LoadAssetBundleDlg(LoadAssetBundleCallbackArgs args);
  public delegate void LoadAssetDlg(LoadAssetCallbackArgs args);

  public delegate void LoadBundleCompleteDlg(LoadAssetBundleOperation args);

}
