/*
 * Defines the base tutorial step that the tutorial manager drives: it holds a finished flag, a
 * force flag and a single finish callback. Subclasses override OnStart to show their guidance and
 * OnUpdateCheck to poll for completion, and they end the step by calling OnFinish.
 */
using DG.Tweening;
using System;
using UnityEngine;

namespace CFramework {
    public class BaseTutorial {
        /// <summary>
        /// 教程结束
        /// </summary>
        private Action onFinishCb;
        /// <summary>
        /// 是否完成
        /// </summary>
        private bool isFinished;
        /// <summary>
        /// 强制触发
        /// </summary>
        private bool force;

        /// <summary>
        /// Force is set once here, and SetForce can change it later.
        /// </summary>
        public BaseTutorial(bool _force) {
            SetForce(_force);
        }

        public void SetCb(Action cb) {
            onFinishCb = cb;
        }

        /// <summary>
        /// 开始的时候
        /// </summary>
        public virtual void OnStart() {

        }
        /// <summary>
        /// Update轮询
        /// </summary>
        public virtual void OnUpdateCheck() { 
        
        }

        /// <summary>
        /// 是否完成
        /// </summary>
        /// <returns></returns>
        public bool IsFinish() {
            return isFinished;
        }

        /// <summary>
        /// Only overwrites the flag; unlike OnFinish it never runs the callback.
        /// </summary>
        public void SetFinish(bool flag) {
            isFinished = flag;
        }

        /// <summary>
        /// 结束
        /// </summary>
        public virtual void OnFinish() {
            isFinished = true;
            // The callback runs at most once per SetCb: it is cleared after the call, so a second
            // OnFinish only sets the flag again.
            if (onFinishCb != null) {
                onFinishCb();
                onFinishCb = null;
            }
        }

        public bool IsForce() {
            return force;
        }

        public void SetForce(bool flag) {
            force = flag;
        }
    }
}
