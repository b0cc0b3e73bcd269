using System.Collections.Generic;
using UnityEngine;

namespace CFramework {
    /// <summary>
    /// Preloads the assets a scene asks for before it starts. Loading from Resources is done at
    /// once, so a request (an empty one too) is finished when PreLoadAssetBundle returns.
    /// </summary>
    public class CacheManager : ICacheManager {
        public void PreLoadAssetBundle(Dictionary<eAssetType, List<string>> assets) {
            foreach (KeyValuePair<eAssetType, List<string>> pair in assets) {
                foreach (string name in pair.Value) {
                    Resources.Load(AssetManager.GetPath(pair.Key, name));
                }
            }
        }

        public bool IsLoadingAsset() {
            return false;
        }

        public float GetLoadingProgress() {
            return 1f;
        }
    }
}
