/*
 * Asset bundle export kinds and load states; RootAsset equals Asset | Root, 1 | 2 = 3.
 */
namespace Talvenia.ABSystem
{
    public enum AssetBundleExportType
    {
        Asset = 1,
        Root = 2,
        Standalone = 4,
        RootAsset = 3,
    }

    public enum LoadState
    {
        State_None = 0,
        State_Loading = 1,
        State_Error = 2,
        State_Complete = 3,
    }
}
