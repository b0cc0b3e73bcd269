using System.Collections.Generic;
using UnityEngine;

namespace CFramework {
    /// <summary>
    /// Plays the game's sounds and its music, as the saved settings allow. There is no sound
    /// device here: a played clip is only recorded.
    /// </summary>
    public class AudioManager {
        public const string BGM = "bgm";
        public const string CLICK = "click";
        public const string COIN = "coin";
        public const string RESOURCE = "resource";

        private bool soundOn = true;

        /// <summary>
        /// The clips played so far, oldest first.
        /// </summary>
        public List<string> played = new List<string>();

        public string currentMusic;

        public void Init() {
            SettingInfo s = Mgr.saveMgr.Load<SettingInfo>();
            soundOn = s.sound;
            currentMusic = s.bgm ? BGM : null;
        }

        public void PlayClickSound() {
            Play(CLICK);
        }

        public void PlayCoinSound(Vector3 pos) {
            Play(COIN);
        }

        public void PlayResourceSound() {
            Play(RESOURCE);
        }

        public void EnableSound(bool enable) {
            soundOn = enable;
            SettingInfo s = Mgr.saveMgr.Load<SettingInfo>();
            s.sound = enable;
            Mgr.saveMgr.Save<SettingInfo>(s);
        }

        public void EnableMusic(bool enable) {
            currentMusic = enable ? BGM : null;
            SettingInfo s = Mgr.saveMgr.Load<SettingInfo>();
            s.bgm = enable;
            Mgr.saveMgr.Save<SettingInfo>(s);
        }

        public bool IsSoundOn() {
            return soundOn;
        }

        private void Play(string clip) {
            if (!soundOn) {
                return;
            }
            Mgr.assetMgr.LoadFromResource<AudioClip>(eAssetType.Audio, clip);
            played.Add(clip);
        }
    }
}
