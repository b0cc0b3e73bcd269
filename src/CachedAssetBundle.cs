/*
 * Holds an asset's name and type, plus a local path derived from both. GetResource loads the asset
 * called name from ab, which must be assigned first.
 */
using UnityEngine;

public class CachedAssetBundle {
    public string name;
    public string path;
    public Object data;
    public eAssetType type;
    public AssetBundle ab;

    public CachedAssetBundle(string n, eAssetType t) {
        this.name = n;
        path = PathUtils.GetResourceLocalPath(t, n);
        this.type = t;
    }

    public void Dispose() {
    }

    public Object GetResource() {
        for (int i = 0; i < ab.GetAllAssetNames().Length; i++) {
            Debug.Log(ab.LoadAsset(name));
        }
        return ab.LoadAsset(name);
    }
}
