using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace CFramework {
    public enum eUIEffect {
        TweenVerticalIn,
        TweenScaleIn,
        TweenVecticalOut,
        TweenScaleOut,
    }

    public enum eUIType {
        UGUI,
    }

    /// <summary>
    /// Opens one panel per type from the view named after its class ("UI/GamePanel"), under a UI
    /// root kept across scene loads; later panels sort above earlier ones.
    /// </summary>
    public class UIManager {
        public const int LAYER_GAP = 10;

        private Dictionary<Type, UIObject> m_uis = new Dictionary<Type, UIObject>();
        private Dictionary<UIObject, GameObject> m_masks = new Dictionary<UIObject, GameObject>();
        private GameObject m_root;
        private Camera m_uiCam;
        private int m_topLayer;

        public void Init() {
            m_root = new GameObject("UIRoot");
            m_root.AddComponent<Canvas>();
            m_root.layer = LayerMask.NameToLayer("UI");
            UnityEngine.Object.DontDestroyOnLoad(m_root);
            GameObject cam = new GameObject("UICamera");
            cam.transform.SetParent(m_root.transform);
            m_uiCam = cam.AddComponent<Camera>();
            m_uiCam.orthographic = true;
        }

        public Transform GetRoot() {
            return m_root.transform;
        }

        /// <summary>
        /// Returns the open panel of this type, or opens it: the view is copied, m_go and the sort
        /// layer are set, then Init runs. With effect, the panel's UIConfig tweens play in.
        /// </summary>
        public T Add<T>(bool effect) where T : UIObject, new() {
            T open = Get<T>();
            if (open != null) {
                return open;
            }
            GameObject view = Mgr.assetMgr.LoadFromResource<GameObject>(eAssetType.UI, typeof(T).Name);
            if (view == null) {
                throw new Exception("No view found for " + typeof(T).Name);
            }
            T ui = new T();
            GameObject go = UnityEngine.Object.Instantiate(view, m_root.transform);
            go.name = typeof(T).Name;
            ui.m_go = go;
            m_topLayer += LAYER_GAP;
            ui.SetCurrentSortLayer(ui.forceDepth >= 0 ? ui.forceDepth : m_topLayer);
            Canvas canvas = go.GetComponent<Canvas>();
            if (canvas != null) {
                canvas.sortingOrder = ui.GetCurrentSortLayer();
            }
            m_uis[typeof(T)] = ui;
            ui.onDestroy += () => {
                UIObject current;
                if (m_uis.TryGetValue(typeof(T), out current) && current == ui) {
                    m_uis.Remove(typeof(T));
                }
            };
            ui.Init();
            if (effect) {
                PlayInEffects(UIConfig.GetUIConfig<T>(), go.transform);
            }
            return ui;
        }

        public T Get<T>() where T : UIObject {
            UIObject ui;
            if (m_uis.TryGetValue(typeof(T), out ui) && ui.m_go != null) {
                return ui as T;
            }
            return null;
        }

        /// <summary>
        /// Closes the panel if it is open, through its own Close. A system panel (loading, cloud)
        /// closes only when closeSystemUI is set. The view is gone at the end of the frame, so out
        /// effects have no time to show and are not played.
        /// </summary>
        public void Close<T>(bool effect = true, bool closeSystemUI = false) where T : UIObject {
            T ui = Get<T>();
            if (ui == null || (ui.isSystemUI && !closeSystemUI)) {
                return;
            }
            m_uis.Remove(typeof(T));
            ui.Close();
        }

        /// <summary>
        /// Closes every panel but the system ones.
        /// </summary>
        public void ClearAll() {
            foreach (KeyValuePair<Type, UIObject> pair in new List<KeyValuePair<Type, UIObject>>(m_uis)) {
                if (pair.Value.isSystemUI) {
                    continue;
                }
                m_uis.Remove(pair.Key);
                if (pair.Value.m_go != null) {
                    pair.Value.Close();
                }
            }
        }

        /// <summary>
        /// A full-screen blocker just below the panel, so taps cannot reach what lies behind it.
        /// </summary>
        public void AddMask(UIObject ui) {
            if (m_masks.ContainsKey(ui) || ui.m_go == null) {
                return;
            }
            GameObject mask = new GameObject("Mask");
            mask.AddComponent<Image>().color = new Color(0, 0, 0, 0.6f);
            mask.AddComponent<Button>();
            mask.transform.SetParent(m_root.transform, false);
            mask.transform.SetSiblingIndex(ui.m_go.transform.GetSiblingIndex());
            m_masks.Add(ui, mask);
        }

        public void CloseMask(UIObject ui) {
            GameObject mask;
            if (m_masks.TryGetValue(ui, out mask)) {
                m_masks.Remove(ui);
                UnityEngine.Object.Destroy(mask);
            }
        }

        /// <summary>
        /// True while a popup's mask covers the screen.
        /// </summary>
        public bool HasMask() {
            return m_masks.Count > 0;
        }

        public Camera GetUICam() {
            return m_uiCam;
        }

        private void PlayInEffects(UIConfigData config, Transform t) {
            if (config == null) {
                return;
            }
            foreach (eUIEffect e in config.m_inEffects) {
                if (e == eUIEffect.TweenVerticalIn) {
                    Vector3 pos = t.localPosition;
                    t.localPosition = pos + new Vector3(0, -200, 0);
                    t.DOLocalMove(pos, 0.2f);
                } else if (e == eUIEffect.TweenScaleIn) {
                    t.localScale = Vector3.one * 0.5f;
                    t.DOScale(1f, 0.2f);
                }
            }
        }
    }
}
