using UnityEngine;

namespace CFramework {
    /// <summary>
    /// Shows effects from their views ("Prefab/SpdUpEff").
    /// </summary>
    public class EffectManager {
        /// <summary>
        /// Copies the effect at pos; with autoDestroy it is removed after sec.
        /// </summary>
        public GameObject CreateEffect(string name, Vector3 pos, bool autoDestroy, float sec) {
            GameObject view = Mgr.assetMgr.LoadFromResource<GameObject>(eAssetType.Prefab, name);
            GameObject go = Object.Instantiate(view);
            go.transform.position = pos;
            if (autoDestroy && SupportBehavior.inst != null) {
                SupportBehavior.inst.AddCbAfter(sec, () => {
                    if (go != null) {
                        Object.Destroy(go);
                    }
                });
            }
            return go;
        }
    }
}
