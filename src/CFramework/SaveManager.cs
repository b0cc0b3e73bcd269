/*
 * Stores typed save records through PlayerPrefsHelper, using each type's name as its key. The
 * constructor registers the JSON importers before any load. Init writes default records for nine
 * save types that have no record yet. Load does the same for any type before reading it, so it
 * never reads a key that is missing.
 */
using CFramework.Json;
using ProtoBuf;
using System;
using UnityEngine;

namespace CFramework {
    public class SaveManager : ISaveManager, IMgr {
        /// <summary>
        /// 工厂类
        /// </summary>
        public SaveFactory saveFty;

        public ILoadManager loadMgr;

        public SaveManager(ILoadManager _loadMgr, SaveFactory _saveFty) {
            this.loadMgr = _loadMgr;
            this.saveFty = _saveFty;
            // Registration happens here rather than in Init, so it is in place before the first
            // Save or Load.
            JsonExtension.RegisterImporters();
        }

        /// <summary>
        /// Subclasses that override this should still seed these defaults, because other managers
        /// call Load on these types.
        /// </summary>
        public virtual void Init() {
            InitData<PlayerInfo>();
            InitData<SettingInfo>();
            InitData<PlayerRecordInfo>();
            InitData<GiftPackageInfo>();
            InitData<SignupTutorialInfo>();
            InitData<DallorShopFreeDiamondInfo>();
            InitData<ADInfo>();
            InitData<NoADInfo>();
            InitData<FreeADSaveInfo> ();
        }

        public bool CanSkip() {
            return false;
        }

        public virtual bool IsInited() {
            return loadMgr.IsInited();
        }

        public virtual void Dispose(){

        }
        /// <summary>
        /// 存储数据
        /// </summary>
        /// <param name="data"></param>
        /// <typeparam name="T"></typeparam>
        public void Save<T>(T data) {
            if (String.IsNullOrEmpty(GetPath<T>())) {
                throw new Exception("No save path Found!");
            }
            PlayerPrefsHelper.SetData(GetPath<T>(), data);            
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        public T Load<T>() where T : BaseSaveInfo, new() {
            // On a first read this creates, saves and then reads back a default record, so the
            // caller gets a value and not a missing entry.
            if (!IsExist<T>()){
                InitData<T>();
            }            
            return PlayerPrefsHelper.GetData<T>(GetPath<T>());
        }
        /// <summary>
        /// 存档是否存在
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public bool IsExist<T>() {
            return PlayerPrefsHelper.IsExists(GetPath<T>());
        }
        /// <summary>
        /// 获取路径
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public string GetPath<T>() {
            // The key is the namespace-qualified type name, so renaming or moving a save type
            // points it at a new, empty key.
            return typeof(T).ToString();
        }
        /// <summary>
        /// 清除所有存档
        /// </summary>
        public void DeleteAllData(){
            PlayerPrefsHelper.DeleteAll();
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public void InitData<T>() where T : BaseSaveInfo,new(){
            // An existing record is never overwritten here. Only a missing one gets a new instance
            // filled by InitDefault.
            if (!IsExist<T>()){
                var t = new T();
                t.InitDefault();
                Save<T>(t);
            }
        }
    }
}
