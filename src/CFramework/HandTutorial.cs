/*
 * Shows an animated hand that asks the player to tap or swipe, and finishes the step on the
 * matching touch event. OnStart opens the hand panel, starts the animation chosen by the gesture
 * type, and then wires the panel's click, down and up callbacks to handlers here. Each gesture
 * type is finished by exactly one of those three events. That handler calls OnFinish and then
 * closes the panel.
 */
using UnityEngine;
using DG.Tweening;

namespace CFramework {
    public class HandTutorial : BaseTutorial {
        private GameObject handGo;
        /// <summary>
        /// 手势动作
        /// </summary>
        private eTutorialHandType type;
        /// <summary>
        /// 手指开始位置
        /// </summary>
        private Vector3 pos1;
        /// <summary>
        /// 手指结束位置
        /// </summary>
        private Vector3 pos2;
        /// <summary>
        /// UI块
        /// </summary>
        private TutorialHandPanel handPnl;
        /// <summary>
        /// 开始按下的手指位置
        /// </summary>
        private Vector3 handPos1;
        /// <summary>
        /// 当前所在位置
        /// </summary>
        private Vector3 handPos2;

        /// <summary>
        /// The default force of true makes the manager treat this step as unfinished whenever it is
        /// refreshed.
        /// </summary>
        public HandTutorial(eTutorialHandType t, Vector3 p1, Vector3 p2, bool force = true) : base(force) {
            type = t;
            pos1 = p1;
            pos2 = p2;
        }

        public override void OnStart() {
            this.MakeHandUI();
            this.RegistListener();
        }

        #region UI处理
        /// <summary>
        /// 显示手部动画
        /// </summary>
        private void MakeHandUI() {
            // The panel is kept in handPnl so that RegistListener and the touch handlers can reach
            // it, which is why MakeHandUI must run first.
            handPnl = Mgr.uiMgr.Add<TutorialHandPanel>(true);
            // Any gesture type not listed here still opens the panel, but it starts no animation.
            switch (type){
                case eTutorialHandType.Tap:
                    handPnl.Click(pos1);
                    break;
                case eTutorialHandType.SwipeBetween:
                    // The DOTween Yoyo loop plays from pos1 to pos2 and back again, while Restart
                    // in the next case jumps back to pos1 on every loop.
                    handPnl.WaveFromTo(pos1, pos2, LoopType.Yoyo);
                    break;
                case eTutorialHandType.SwipeOut:
                    handPnl.WaveFromTo(pos1, pos2, LoopType.Restart);
                    break;
            }
        }

        /// <summary>
        /// 注册监听
        /// </summary>
        private void RegistListener() {
            // Plain assignment replaces any handlers the panel already had rather than adding to
            // them.
            handPnl.onClick = OnClick;
            handPnl.onClickUp = OnClickUp;
            handPnl.onClickDown = OnClickDown;
        }

        /// <summary>
        /// A plain click completes only a Tap step. For the other types it does nothing.
        /// </summary>
        void OnClick() {
            if (type == eTutorialHandType.Tap) {
                // OnFinish runs first, so the manager's finish callback fires while the panel is
                // still open.
                this.OnFinish();
                Mgr.uiMgr.Close<TutorialHandPanel>(true, false);
            }
        }
        void OnClickUp() {
            // Records where the hand was on release, and this release event completes a SwipeOut
            // step.
            handPos2 = handPnl.GetHandPos();
            if (type == eTutorialHandType.SwipeOut) {
                this.OnFinish();
                Mgr.uiMgr.Close<TutorialHandPanel>(true, false);
            }
        }
        void OnClickDown() {
            // Records where the hand was on press, and this press event completes a SwipeBetween
            // step.
            handPos1 = handPnl.GetHandPos();
            if (type == eTutorialHandType.SwipeBetween) {
                this.OnFinish();
                Mgr.uiMgr.Close<TutorialHandPanel>(true, false);
            }
        }
        #endregion

    }
}
