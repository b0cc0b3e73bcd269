using UnityEngine;

namespace CFramework {
    /// <summary>
    /// Plays the game's sounds as the saved settings allow, and keeps the sound and music
    /// settings. There is no sound device here: a played clip is only loaded.
    /// </summary>
    public class AudioManager {
        public const string CLICK = "click";
        public const string COIN = "coin";
        public const string RESOURCE = "resource";

        private bool soundOn = true;

        public void Init() {
            SettingInfo s = Mgr.saveMgr.Load<SettingInfo>();
            soundOn = s.sound;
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
            SettingInfo s = Mgr.saveMgr.Load<SettingInfo>();
            s.bgm = enable;
            Mgr.saveMgr.Save<SettingInfo>(s);
        }

        private void Play(string clip) {
            if (!soundOn) {
                return;
            }
            Mgr.assetMgr.LoadFromResource<AudioClip>(eAssetType.Audio, clip);
        }
    }
}
