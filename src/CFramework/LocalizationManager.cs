/*
 * Loads a key=value text table for the device language and serves strings from it by key. Init
 * first builds a fallback chain between languages. GetFinalLang then walks that chain until a
 * localization asset exists for a language, and InitDic parses the chosen asset into languageDic.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CFramework{
    public class LocalizationManager : ILocalizationManager, IMgr{

        private IAssetManager assetMgr;
        /// <summary>
        /// Each key maps to the next language to try when the key language has no asset.
        /// </summary>
        private Dictionary<SystemLanguage, SystemLanguage> defaultLanguages = new Dictionary<SystemLanguage, SystemLanguage>();
        private Dictionary<string, string> languageDic = new Dictionary<string, string>();
        private SystemLanguage finalDefaultLange = SystemLanguage.English;
        private eUIType uiType;
        private Font font;

        public LocalizationManager(IAssetManager _assetMgr, eUIType _uiType){
            assetMgr = _assetMgr;
            uiType = _uiType;
        }
        
        /// <summary>
        /// For example, Chinese tries ChineseTraditional next, and ChineseTraditional tries
        /// English. Because this uses Add, calling it a second time would throw on the existing
        /// keys.
        /// </summary>
        void InitDefault(){
            defaultLanguages.Add(SystemLanguage.Chinese, SystemLanguage.ChineseTraditional);
            defaultLanguages.Add(SystemLanguage.ChineseTraditional, SystemLanguage.English);
            finalDefaultLange = SystemLanguage.English;
        }

        public void Init(){
            InitDefault();
            this.InitDic(GetFinalLang(Application.systemLanguage));
        }

        /// <summary>
        /// Trace: the system language is Chinese and there is no Chinese asset, so this recurses
        /// with ChineseTraditional. If that asset is also missing, it recurses with English.
        /// English has no entry in the chain, so the loop ends and finalDefaultLange is returned
        /// either way.
        /// </summary>
        public SystemLanguage GetFinalLang(SystemLanguage langType){
            if(assetMgr.IsExsit<TextAsset>(eAssetType.Localization, langType.ToString())){
                return langType;
            }
            foreach(KeyValuePair<SystemLanguage, SystemLanguage> kPair in defaultLanguages){
                if(langType == kPair.Key){
                    return GetFinalLang(kPair.Value);
                }
            }
            return finalDefaultLange;
        }

        public bool CanSkip(){
            return false;
        }

        public string GetStr(string key){
            // The indexer throws KeyNotFoundException for a key that is not in the table.
            return languageDic[key];
        }

        public Font GetFont(){
            return font;
        }

        /// <summary>
        /// 初始化字典
        /// </summary>
        /// <param name="langType"></param>
        private void InitDic(SystemLanguage langType) {
            // If the asset does not load, the table stays empty and every GetStr call throws.
            TextAsset ta = assetMgr.LoadFromResource<TextAsset>(eAssetType.Localization, langType.ToString());
            if (ta != null) {
                //按行读取
                string[] strLines = ta.text.Split('\n');
                foreach(var item in strLines){
                    string line = item;
                    if (line == null || string.IsNullOrEmpty(line)){
                        continue;
                    }
                    // A trailing comment is cut off only when "\t #tb" appears after the first
                    // character. The cut is made at the last "\t #" in the line.
                    if (line.IndexOf("\t #tb") > 0){
                        int delPos = line.LastIndexOf("\t #");
                        line = line.Substring(0, delPos);
                    }
                    // The line is split into at most two parts, so a value may contain '='. For
                    // example, "title=a=b" gives the key "title" and the value "a=b". A line with
                    // no '=' is skipped.
                    string[] resultArr = line.Split(new char[]{'='}, 2);
                    if (resultArr.Length < 2){
                        continue;
                    }
                    // A key that appears twice makes Add throw an ArgumentException, which stops
                    // parsing the rest of the file.
                    languageDic.Add(resultArr[0], resultArr[1]);
                }
            }
        }

        public bool IsInited(){
            return assetMgr.IsInited();
        }

        public void Dispose(){
        }
        
    }
}
