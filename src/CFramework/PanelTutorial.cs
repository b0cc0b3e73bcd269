/*
 * Opens the UI panel of type T as a tutorial step, can pause the game while it is open, and
 * finishes the step once the panel no longer exists.
 */
using UnityEngine;

namespace CFramework{
    public class PanelTutorial<T> : BaseTutorial where T : UIObject, new(){
        /// <summary>
        /// 是否暂停 游戏
        /// </summary>
        private bool stopGame;

        public PanelTutorial(bool _stopGame, bool _force = false) : base(_force) {
            stopGame = _stopGame;
        }

        public override void OnStart() {
            if(stopGame){
                TimeScaleStatic.PauseGame();
            }
            Mgr.uiMgr.Add<T>(true);
        }

        public override void OnUpdateCheck() {
            // The IsFinish guard makes the resume and finish happen once: later polls after the
            // panel closes do nothing.
            if(!this.IsFinish() && Mgr.uiMgr.Get<T>() == null){
                if (stopGame) {
                    TimeScaleStatic.ResumeGame();
                }
                this.OnFinish();
            }
        }
    }
}
