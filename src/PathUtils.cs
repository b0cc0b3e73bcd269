using System.IO;
using UnityEngine;

public static class PathUtils {
    /// <summary>
    /// The local file of an asset bundle: one folder per asset type under StreamingAssets.
    /// </summary>
    public static string GetResourceLocalPath(eAssetType type, string name) {
        return Path.Combine(Application.streamingAssetsPath, "AssetBundles", type.ToString(), name);
    }
}
