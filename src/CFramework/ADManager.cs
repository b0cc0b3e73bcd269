using System;
using System.Collections.Generic;

namespace CFramework {
    /// <summary>
    /// Shows the reward videos through the TaurusX handler. A player who owns no-ads passes
    /// without a video.
    /// </summary>
    public class ADManager {
        /// <summary>
        /// The unit TaurusXADHandler loads and reports every event under.
        /// </summary>
        public const string REWARD_UNIT_ID = "YOUR_TAURUSX_REWARDED_UNIT_ID";

        private RewardVideoADUnit rewardUnit;

        public void Init() {
            TaurusXADHandler handler = TaurusXADHandler.inst;
            handler.Init(new List<string>(), new List<string>(), new List<string>() { REWARD_UNIT_ID }, null);
            rewardUnit = new RewardVideoADUnit(handler, REWARD_UNIT_ID);
            rewardUnit.Preload();
        }

        /// <summary>
        /// When no video is ready, one is asked for: the unit does not retry a failed load.
        /// </summary>
        public bool IsRewardADReadyOrHasBoughtNoAD() {
            if (SaveStatic.HasBoughtNoAd() || rewardUnit.IsReady()) {
                return true;
            }
            rewardUnit.Preload();
            return false;
        }

        /// <summary>
        /// Shows the video; cb hears true only when it rewarded. A watched video is recorded and
        /// announced before cb runs.
        /// </summary>
        public void ShowRewardADOrNoADPass(string eventName, Action<bool> cb) {
            if (SaveStatic.HasBoughtNoAd()) {
                cb(true);
                return;
            }
            rewardUnit.Show(result => {
                if (result) {
                    PlayerStatic.RecordWatchRewardAD();
                    Mgr.analyMgr.Event(eventName);
                    Mgr.analyMgr.AddWatchTime();
                    EvtDispatcher.Trigger(Events.OnFinishRewardVideo);
                }
                cb(result);
            }, () => { });
        }
    }
}
