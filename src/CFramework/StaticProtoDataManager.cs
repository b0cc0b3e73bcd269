using System.IO;
using UnityEngine;
using System.Collections;
using ProtoBuf;

namespace CFramework
{
    public class StaticProtoDataManager : IProtoManager,IMgr
    {
        WWW www;
        float progressValue = 0f;

        public bool IsInited(){
            return this.m_data != null;
        }
        DataSources m_data;
        /// <summary>
        /// The copy under persistentDataPath is preferred, and streamingAssets is used only when
        /// that file is missing.
        /// </summary>
        public static string PROTO_PATH = Application.persistentDataPath + "/Protos/DataSources.bytes";

        public StaticProtoDataManager(){

        }

        public void Init(){
            this.InitPath();
            if(SupportBehavior.inst != null) {
                SupportBehavior.inst.StartCoroutine(this.LoadProtoFiles());
            }
        }

        public bool CanSkip(){
            return false;
        }

        public DataSources GetData(){
            return m_data;
        }

        private void InitPath(){
            // Checked once on Init; PROTO_PATH is static, so the fallback path stays for the rest
            // of the run.
            if (!File.Exists(PROTO_PATH)){
                PROTO_PATH = Application.streamingAssetsPath + "/Protos/DataSources.bytes";
            }
        }

        private IEnumerator LoadProtoFiles(){
            www = new WWW(PROTO_PATH);
            // Read before the download yields, so GetProgress keeps its starting value rather than
            // following the download.
            progressValue = www.progress;
            yield return www;
            // IsInited turns true only after this line; any read error throws inside the
            // coroutine.
            m_data = Serializer.Deserialize<DataSources>(new MemoryStream(www.bytes));
        }

        public float GetProgress(){
            return progressValue;
        }

        public void Dispose(){
            if (SupportBehavior.inst != null) {
                SupportBehavior.inst.StopCoroutine(this.LoadProtoFiles());
            }
            m_data = null;
        }
    }
}
