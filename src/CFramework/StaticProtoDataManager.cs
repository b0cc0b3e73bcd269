/*
 * Loads the static game data as one protobuf DataSources blob in a coroutine. It prefers a copy in
 * persistent data and falls back to StreamingAssets. IsInited becomes true once the data is
 * deserialized, and GetProgress follows the download until then.
 */
using System.IO;
using UnityEngine;
using System.Collections;
using ProtoBuf;

namespace CFramework
{
    public class StaticProtoDataManager : IProtoManager,IMgr
    {
        WWW www;
        IEnumerator loading;
        float progressValue = 0f;

        public bool IsInited(){
            return this.m_data != null;
        }
        DataSources m_data;
        /// <summary>
        /// The path is static, so the fallback chosen by InitPath applies to every instance and
        /// persists after it is set.
        /// </summary>
        public static string PROTO_PATH = Application.persistentDataPath + "/Protos/DataSources.bytes";

        public StaticProtoDataManager(){

        }

        public void Init(){
            this.InitPath();
            if(SupportBehavior.inst != null) {
                // The enumerator is kept so that Dispose can stop this same coroutine. Without
                // SupportBehavior, the load never starts and IsInited stays false.
                SupportBehavior.inst.StartCoroutine(loading = this.LoadProtoFiles());
            }
        }

        public bool CanSkip(){
            return false;
        }

        public DataSources GetData(){
            return m_data;
        }

        private void InitPath(){
            // The persistent copy wins when it exists. Otherwise the file shipped in
            // StreamingAssets is read.
            if (!File.Exists(PROTO_PATH)){
                PROTO_PATH = Application.streamingAssetsPath + "/Protos/DataSources.bytes";
            }
        }

        private IEnumerator LoadProtoFiles(){
            // The request takes a URL: a plain file path gets the file scheme.
            www = new WWW(PROTO_PATH.Contains("://") ? PROTO_PATH : "file://" + PROTO_PATH);
            // GetProgress follows the download frame by frame.
            while (!www.isDone) {
                progressValue = www.progress;
                yield return null;
            }
            progressValue = www.progress;
            // IsInited turns true only after a read without error.
            if (string.IsNullOrEmpty(www.error)) {
                // The protobuf-net Serializer builds the whole DataSources object from the
                // downloaded bytes.
                m_data = Serializer.Deserialize<DataSources>(new MemoryStream(www.bytes));
            } else {
                Debug.LogError("Static data could not be read: " + www.error);
            }
            www.Dispose();
        }

        public float GetProgress(){
            return progressValue;
        }

        public void Dispose(){
            if (SupportBehavior.inst != null) {
                SupportBehavior.inst.StopCoroutine(loading);
            }
            // Clearing the data makes IsInited false again.
            m_data = null;
        }
    }
}
