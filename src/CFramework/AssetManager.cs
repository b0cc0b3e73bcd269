/*
 * Loads assets from Resources by a path made of the asset type's name, a slash, and the asset's
 * name. No setup is needed, so IsInited always reports true.
 */
using UnityEngine;

namespace CFramework {
    /// <summary>
    /// Loads assets from Resources, one folder per eAssetType ("UI/GamePanel", "Texture/ic_Bakery").
    /// </summary>
    public class AssetManager : IAssetManager, ILoadManager {
        public bool IsInited() {
            return true;
        }

        public T LoadFromResource<T>(eAssetType type, string name) where T : Object {
            return Resources.Load<T>(GetPath(type, name));
        }

        /// <summary>
        /// Checks by doing a full load: the asset exists exactly when Resources returns something
        /// for that path.
        /// </summary>
        public bool IsExsit<T>(eAssetType type, string name) where T : Object {
            return LoadFromResource<T>(type, name) != null;
        }

        public static string GetPath(eAssetType type, string name) {
            return type.ToString() + "/" + name;
        }
    }
}
