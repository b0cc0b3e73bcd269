/*
 * Loads one main scene followed by any additive scenes in a coroutine, and reports a single
 * progress value from 0 to 1. Scene loading takes the first 70 percent of that range and cached
 * asset loading takes the last 30 percent. Before the main load starts, the scene's audio, prefab
 * and UI assets are queued for preloading. The coroutine then waits for the cache manager to
 * finish and for minSec to pass. Only after that does it clear isLoadingScene and call finishCb.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace CFramework {
    public class SceneManager : ISceneManager, IMgr {

        /// <summary>
        /// This flag is true from the first step of the coroutine until just before finishCb runs.
        /// </summary>
        public bool isLoadingScene = false;

        public ICacheManager cacheMgr;

        private SceneData currentScene;
        
        /// <summary>
        /// These two weights add up to 1, so the reported progress ends at 1.
        /// </summary>
        private const float SCENE_PERCENT = 0.7f;
        private const float CACHE_PERCENT = 0.3f;

        public SceneManager(ICacheManager _cacheMgr) {
            cacheMgr = _cacheMgr;
        }

        public void Init() {
        }

        public bool CanSkip() {
            return false;
        }

        public virtual bool IsInited() {
            return true;
        }

        /// <summary>
        /// The string and list overloads wrap their names in a SceneData with empty asset lists, so
        /// they preload nothing.
        /// </summary>
        public void ChangeScene(string scene, Action<float> progressCb, Action finishCb, float minSec){
            var sceneData = new SceneData();
            sceneData.sceneNames.Add(scene);
            sceneData.requireAudios = new List<string>();
            sceneData.requirePrefabs = new List<string>();
            sceneData.requireUIs = new List<string>();

            this.ChangeScene(sceneData, progressCb, finishCb, minSec);
        }

        public void ChangeScene(List<string> scenes, Action<float> progressCb, Action finishCb, float minSec){
            var sceneData = new SceneData();
            for (int i = 0; i < scenes.Count; i++){
                sceneData.sceneNames.Add(scenes[i]);
            }            
            sceneData.requireAudios = new List<string>();
            sceneData.requirePrefabs = new List<string>();
            sceneData.requireUIs = new List<string>();

            this.ChangeScene(sceneData, progressCb, finishCb, minSec);
        }

        public void ChangeScene(SceneData scene, Action<float> progressCb, Action finishCb, float minSec) {
            // Without a SupportBehavior instance, nothing loads and neither callback is ever
            // called.
            if(SupportBehavior.inst != null) {
                SupportBehavior.inst.StartCoroutine(this.RunLoadMutiScenes(scene, progressCb, finishCb, minSec));
            }
        }

        IEnumerator RunLoadMutiScenes(SceneData scene, Action<float> progressCb, Action finishCb, float minSec) {
            var startTime = Time.time;/*获取开始加载时间*/
            isLoadingScene = true;
            /*加载主场景，场景0 为主场景*/
            var mainSceneName = scene.sceneNames[0];
            AddPreLoadAssets(scene);
            var op = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(mainSceneName, LoadSceneMode.Single);

            while (!op.isDone) {
                if (progressCb != null) {
                    // With two scenes and a progress of 0.5, this reports 0.5 × 0.5 × 0.7 = 0.175.
                    progressCb(op.progress * (1.0f / scene.sceneNames.Count) * SCENE_PERCENT);
                }
                yield return new WaitForFixedUpdate();
            }
            //加载叠加场景
            for (int i = 1; i < scene.sceneNames.Count; i++){
                var mutiOp = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(scene.sceneNames[i], LoadSceneMode.Additive);
                while(!mutiOp.isDone){
                    if(progressCb != null){
                        // With two scenes at i = 1 and a progress of 0.5, this reports (0.5 +
                        // 0.25) × 0.7 = 0.525.
                        progressCb((i / (float)scene.sceneNames.Count + mutiOp.progress * (1.0f / scene.sceneNames.Count)) * SCENE_PERCENT);
                    }
                    yield return new WaitForFixedUpdate();
                }
            }
            while(cacheMgr.IsLoadingAsset()){
                if(progressCb != null){
                    // At a cache progress of 0.5, this reports 0.5 × 0.3 + 0.7 = 0.85.
                    progressCb(cacheMgr.GetLoadingProgress() * CACHE_PERCENT + SCENE_PERCENT);
                }
                yield return new WaitForFixedUpdate();
            }

            // This pads a fast load so that the loading screen lasts at least minSec seconds of
            // game time.
            while(Time.time - startTime < minSec){
                yield return new WaitForFixedUpdate();
            }
            
            isLoadingScene = false;
            if (finishCb != null) {
                finishCb();
            }
        }

        /// <summary>
        /// Copies the three asset lists into a dictionary keyed by asset type and hands it to
        /// Mgr.cacheMgr in a single call.
        /// </summary>
        private void AddPreLoadAssets(SceneData scene){
            var assets = new Dictionary<eAssetType, List<string>>();
            assets.Add(eAssetType.Audio, new List<string>());
            assets.Add(eAssetType.Prefab, new List<string>());
            assets.Add(eAssetType.UI, new List<string>());
            for (int i = 0; i < scene.requireAudios.Count; i++) {
                assets[eAssetType.Audio].Add(scene.requireAudios[i]);
            }
            for (int j = 0; j < scene.requirePrefabs.Count; j++) {
                assets[eAssetType.Prefab].Add(scene.requirePrefabs[j]);
            }
            for (int k = 0; k < scene.requireUIs.Count; k++) {
                assets[eAssetType.UI].Add(scene.requireUIs[k]);
            }
            Mgr.cacheMgr.PreLoadAssetBundle(assets);
        }

        public bool IsLoadingScene() {
            return isLoadingScene;
        }

        public void Dispose(){
        }
    }
}
