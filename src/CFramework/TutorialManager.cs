/*
 * Runs the tutorial steps, plays at most one at a time, and records for each step whether it has
 * been completed. A step's id is its index in the tutorials list, which matches a 0 or 1 slot in
 * PlayerRecordInfo.tutorialRecord. Steps are started by the OnTutorial event or by StartTutorial,
 * and are polled every frame through OnUpdate. A step finishes through the callback set in
 * AddTutorial, which writes 1 to its slot. Starting another step while one is still running writes
 * 0 to the running step's slot.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CFramework{
    public class TutorialManager : IMgr {
        private ISaveManager saveMgr;

        /// <summary>
        /// 当前教程
        /// </summary>
        private BaseTutorial currentTutorial;

        private PlayerRecordInfo playerInfo;

        /// <summary>
        /// 教程组
        /// </summary>
        private List<BaseTutorial> tutorials = new List<BaseTutorial>();

        public TutorialManager(ISaveManager _saveMgr) {
            saveMgr = _saveMgr;
            // These listeners are added in the constructor and removed only in Dispose.
            EvtDispatcher.AddListener(Events.OnTutorial, OnTutorial);
            EvtDispatcher.AddListener(Events.OnTutorialFinish, OnTutorialFinish);
        }

        public void Init() {
            // Subclasses fill the list here through AddTutorial. The order of calls fixes each
            // step's id, so the record slots depend on that order.
            InitTutorials();
            this.RefreshTutorialFinishs();
            if (SupportBehavior.inst != null) {
                SupportBehavior.inst.m_onUpdate.Add(OnUpdate);
            }
        }

        /// <summary>
        /// 刷新播放情况
        /// </summary>
        public void RefreshTutorialFinishs(){
            playerInfo = saveMgr.Load<PlayerRecordInfo>();
            // For example, a record with two slots and four steps gets two extra zeros and is
            // saved again.
            if (playerInfo.tutorialRecord.Count < tutorials.Count) {
                for (int i = playerInfo.tutorialRecord.Count; i < tutorials.Count; i++) {
                    playerInfo.tutorialRecord.Add(0);
                }
                saveMgr.Save(playerInfo);
            }
            for (int i = 0; i < tutorials.Count; i++){
                // A forced step always counts as unfinished, whatever its record says, so it can
                // be played every time.
                if (tutorials[i].IsForce()){
                    tutorials[i].SetFinish(false);
                }else{
                    tutorials[i].SetFinish(playerInfo.tutorialRecord[i] == 1);
                }                
            }
        }

        /// <summary>
        /// 添加教程
        /// </summary>
        /// <param name="t"></param>
        public void AddTutorial(BaseTutorial t){
            tutorials.Add(t);
            t.SetCb(FinishTutorial);
        }

        /// <summary>
        /// 添加教程
        /// </summary>
        public virtual void InitTutorials() { }

        public void OnUpdate() {
            if(currentTutorial != null){
                currentTutorial.OnUpdateCheck();
            }
        }

        void OnTutorial(params object[] args) {
            // The first event argument must be a boxed int. Any other type makes the cast throw.
            int id = (int)args[0];
            StartTutorial(id);
        }

        void OnTutorialFinish(params object[] args){
            if (currentTutorial != null && !currentTutorial.IsFinish()) {
                currentTutorial.OnFinish();
            }
        }

        /// <summary>
        /// 开始教程
        /// </summary>
        /// <param name="id"></param>
        public void StartTutorial(int id) {
            // A step that is still running is abandoned, and its slot is set to 0.
            if (currentTutorial != null && !currentTutorial.IsFinish()) {
                RefreshPlayRecordInfo(0);
            }
            RefreshTutorialFinishs();
            // An id outside the list throws ArgumentOutOfRangeException. A step that is already
            // finished is not started.
            if(!tutorials[id].IsFinish()){
                currentTutorial = tutorials[id];
                currentTutorial.OnStart();
            }
        }

        /// <summary>
        /// 完成教程
        /// </summary>
        public void FinishTutorial() {
            // The record is written while currentTutorial still points at the finished step. It is
            // cleared only after that.
            RefreshPlayRecordInfo(1);
            this.RefreshTutorialFinishs();
            currentTutorial = null;
        }


        public void RefreshPlayRecordInfo(int result){
            var playerInfo = saveMgr.Load<PlayerRecordInfo>();
            // currentTutorial must be in the list. Otherwise IndexOf returns -1 and the indexer
            // throws.
            int id = tutorials.IndexOf(currentTutorial);
            playerInfo.tutorialRecord[id] = result;
            saveMgr.Save<PlayerRecordInfo>(playerInfo);
        }

        public bool IsInited() {
            return saveMgr.IsInited();
        }

        public bool CanSkip() {
            return true;
        }

        public void Dispose() {
            tutorials.Clear();
            if (SupportBehavior.inst != null){
                SupportBehavior.inst.m_onUpdate.Remove(OnUpdate);
            }
            EvtDispatcher.RemoveListener(Events.OnTutorial, OnTutorial);
            EvtDispatcher.RemoveListener(Events.OnTutorialFinish, OnTutorialFinish);
        }
    }
}
