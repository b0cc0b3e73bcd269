/*
 * Base class for a UI panel that wraps its GameObject, sort layer and forced depth, and has
 * overridable Init, Show and Hide hooks. Close raises onDestroy and then destroys the GameObject.
 */
using System;
using UnityEngine;

namespace CFramework {
    public class UIObject {

        public GameObject m_go;

        public bool isSystemUI;

        /// <summary>
        /// The -1 value is kept as the default here.
        /// </summary>
        public int forceDepth = -1;

        private int currentSortLayer = -1;

        public Action onDestroy;

        public virtual int GetCurrentSortLayer() {
            return this.currentSortLayer;
        }
        public void SetCurrentSortLayer(int l) {
            this.currentSortLayer = l;
        }

        public virtual void Init() {
          
        }

        public virtual void Hide() {
           
        }

        public virtual void Show() {
           
        }

        /// <summary>
        /// onDestroy runs before the GameObject is destroyed, so listeners can still reach m_go.
        /// </summary>
        public virtual void Close() {
            if (this.onDestroy != null) {
                this.onDestroy();
            }
            GameObject.Destroy(this.m_go);
        }
    }
}
