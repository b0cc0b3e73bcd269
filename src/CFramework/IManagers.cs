/*
 * Declares the contracts the managers are used through. AssetManager fills IAssetManager, and
 * CacheManager fills ICacheManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CFramework {
    public interface ISaveManager {
        void Save<T>(T data);
        /// <summary>
        /// The new() constraint lets an implementation build a fresh save object of the type when
        /// none is stored.
        /// </summary>
        T Load<T>() where T : BaseSaveInfo, new();
        bool IsInited();
    }

    public interface IAssetManager {
        bool IsInited();
        bool IsExsit<T>(eAssetType type, string name) where T : UnityEngine.Object;
        T LoadFromResource<T>(eAssetType type, string name) where T : UnityEngine.Object;
    }

    public interface ICacheManager {
        /// <summary>
        /// Callers poll IsLoadingAsset and GetLoadingProgress after asking. CacheManager loads
        /// inside this call, so it answers false and 1.
        /// </summary>
        void PreLoadAssetBundle(Dictionary<eAssetType, List<string>> assets);
        bool IsLoadingAsset();
        float GetLoadingProgress();
    }

    public interface ISceneManager {
        void ChangeScene(SceneData scene, Action<float> progressCb, Action finishCb, float minSec);
        bool IsLoadingScene();
    }

    public interface ILocalizationManager {
        string GetStr(string key);
    }

    public interface INotificationManager {
        void CreateMessage(string title, string msg, int sec);
        void CleanMessage();
    }

    public interface IProtoManager {
        DataSources GetData();
    }
}
