// Stand-in for the TaurusX ad SDK (TaurusXAdSdk.Api). No ad network is reached: LoadAd reports a
// load one frame later, Show plays a "video" at once (shown, started, completed, rewarded, closed).
// Settings are recorded.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TaurusXAdSdk.Api {
    public static class TaurusXAds {
        public static readonly Dictionary<string, object> settings = new Dictionary<string, object>();
        public static void SetGdprConsent(bool consent) { settings["GdprConsent"] = consent; }
        public static void SetLogEnable(bool enable) { settings["LogEnable"] = enable; }
        public static void SetNetworkTestMode(bool test) { settings["NetworkTestMode"] = test; }
        public static void SetSegment(Segment segment) { settings["Segment"] = segment; }
        public static void Init(string appId) { settings["AppId"] = appId; }
    }

    public class Segment {
        public string channel { get; private set; }
        public void SetChannel(string channel) { this.channel = channel; }
    }

    public class AdError {
        private readonly string m_message;
        public AdError(string message) { m_message = message; }
        public override string ToString() { return m_message; }
    }
    public class AdFailedToLoadEventArgs : EventArgs {
        public AdError AdError { get; set; }
    }
    public class RewardItem {
        private readonly string m_type;
        private readonly int m_amount;
        public RewardItem(string type, int amount) { m_type = type; m_amount = amount; }
        public string GetRewardType() { return m_type; }
        public int GetAmount() { return m_amount; }
    }
    public class RewardedEventArgs : EventArgs {
        public RewardItem RewardItem { get; set; }
    }

    public class RewardedVideoAd {
        /// <summary>False makes the next loads fail (a device with no fill).</summary>
        public static bool fill = true;
        public readonly string unitId;
        private bool m_ready, m_loading, m_destroyed;
        public RewardedVideoAd(string unitId) { this.unitId = unitId; }

        /// <summary>
        /// OnAdClicked and OnRewardFailed are never raised in this stub; the SDK raises them on a
        /// tap on the ad and on a reward that fails.
        /// </summary>
        public event EventHandler<EventArgs> OnAdLoaded, OnAdShown, OnAdClicked, OnAdClosed, OnVideoStarted, OnVideoCompleted, OnRewardFailed;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<RewardedEventArgs> OnRewarded;

        public void LoadAd() {
            if (m_ready || m_loading || m_destroyed) return;
            m_loading = true;
            EngineLoop.CallNextFrame(() => {
                m_loading = false;
                if (m_destroyed) return;
                if (!fill) {
                    OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { AdError = new AdError("no fill") });
                    return;
                }
                m_ready = true;
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            });
        }
        public bool IsReady() { return m_ready && !m_destroyed; }
        public void Show() {
            if (!IsReady()) return;
            m_ready = false;
            OnAdShown?.Invoke(this, EventArgs.Empty);
            OnVideoStarted?.Invoke(this, EventArgs.Empty);
            OnVideoCompleted?.Invoke(this, EventArgs.Empty);
            // The reward here is always one item of type "video", whatever the ad unit, while the
            // SDK reports the reward set for that unit.
            OnRewarded?.Invoke(this, new RewardedEventArgs { RewardItem = new RewardItem("video", 1) });
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
        public void Destroy() { m_destroyed = true; m_ready = false; }
    }
}
