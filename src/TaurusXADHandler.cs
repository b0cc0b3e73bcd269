/*
 * Wraps the TaurusX SDK as a BaseADHandler that serves a single rewarded video ad. The lazily
 * created singleton lives on its own persistent GameObject. Init configures the SDK, builds the
 * RewardedVideoAd, subscribes the handlers below, reports that init is done and starts a preload.
 * SDK events are then forwarded to the base Trigger methods, tagged with rewardUnitId, and closing
 * an ad starts the next preload.
 */
using System;
using UnityEngine;
using TaurusXAdSdk.Api;
using System.Collections.Generic;

public class TaurusXADHandler:BaseADHandler {
    private static TaurusXADHandler m_inst;
    public static TaurusXADHandler inst {
        get {
            if (m_inst == null)
            {
                // The first access creates the GameObject and component and keeps them across
                // scene loads; later accesses return the same instance.
                GameObject go = new GameObject("TaurusXADHandler");
                m_inst = go.AddComponent<TaurusXADHandler>();
                UnityEngine.Object.DontDestroyOnLoad(m_inst.gameObject);
            }

            return m_inst;
        }
    }


    private RewardedVideoAd rewardedVideoAd;

    private string rewardUnitId = "";

    public override void Init(List<string> bUnits,List<string> iUnits, List<string> rUnits, Action initCb) {
        base.Init(bUnits, iUnits, rUnits, initCb);
        InitTaurusX();
    }

    private void InitTaurusX()
    {
        /// 产品ID
        string productID = "YOUR_TAURUSX_APP_ID";

        /// 是否已获得用户同意（GDPR）
        TaurusXAds.SetGdprConsent(true);

        // Logging and network test mode are switched on, and GDPR consent is set to granted with
        // no check.
        TaurusXAds.SetLogEnable(true);
        TaurusXAds.SetNetworkTestMode(true);

        Segment segment = new Segment();
        // 渠道号
        segment.SetChannel("garveren");
        TaurusXAds.SetSegment(segment);

        //初始化SDK
        TaurusXAds.Init(productID);

        Debug.Log("TaurusX init");

        // 激励视频广告ID
        this.rewardUnitId = "YOUR_TAURUSX_REWARDED_UNIT_ID";
        // This is the only ad object, and every unitId argument below is ignored in favour of it.
        this.rewardedVideoAd = new RewardedVideoAd(this.rewardUnitId);

        // Handlers are attached before the first LoadAd, so its loaded or failed result reaches
        // them.
        AddListeners();

        // The init callback runs before the first LoadAd call, so callers still need
        // IsRewardADReady before showing.
        onInitCb?.Invoke();

        PreloadRewardVideo();
    }


    public override bool IsInited () {
        return true;
    }

    private void AddListeners() {
        // Called when an ad request has successfully loaded.
        rewardedVideoAd.OnAdLoaded += HandleOnAdLoaded;
        // Called when an ad request failed to load.
        rewardedVideoAd.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        // Called when an ad is shown.
        rewardedVideoAd.OnAdShown += HandleOnAdShown;
        // Called when the ad is clicked.
        rewardedVideoAd.OnAdClicked += HandleOnAdClicked;
        // Called when the ad is closed.
        rewardedVideoAd.OnAdClosed += HandleOnAdClosed;
        // Called when the ad video is started.
        rewardedVideoAd.OnVideoStarted += HandleOnVideoStarted;
        // Called when the ad video is completed.
        rewardedVideoAd.OnVideoCompleted += HandleOnVideoCompleted;
        // Called when the user should be rewarded for interacting with the ad.
        rewardedVideoAd.OnRewarded += HandleOnRewarded;
        // Called when the ad failed to reward
        rewardedVideoAd.OnRewardFailed += HandleOnRewardFailed;
    }

    /// <summary>
    /// Needs Init to have run, because rewardedVideoAd is created there. It unsubscribes the same
    /// handlers AddListeners attached, then destroys the ad before the base cleanup.
    /// </summary>
    public override void Dispose()
    {
        rewardedVideoAd.OnAdLoaded -= HandleOnAdLoaded;
        rewardedVideoAd.OnAdFailedToLoad -= HandleOnAdFailedToLoad;
        rewardedVideoAd.OnAdShown -= HandleOnAdShown;
        rewardedVideoAd.OnAdClicked -= HandleOnAdClicked;
        rewardedVideoAd.OnAdClosed -= HandleOnAdClosed;
        rewardedVideoAd.OnVideoStarted -= HandleOnVideoStarted;
        rewardedVideoAd.OnVideoCompleted -= HandleOnVideoCompleted;
        rewardedVideoAd.OnRewarded -= HandleOnRewarded;
        rewardedVideoAd.OnRewardFailed -= HandleOnRewardFailed;

        rewardedVideoAd.Destroy();

        base.Dispose();
    }
    
    public void PreloadRewardVideo()
    {
        rewardedVideoAd.LoadAd();
    }

    public void ShowRewardVideo()
    {
        rewardedVideoAd.Show();
    }
    
    #region on ads event handlers

    /// <summary>
    /// The unitId is not used; the single configured ad is loaded instead.
    /// </summary>
    public override void PreLoadRewardVideoAD(string unitId)
    {
        PreloadRewardVideo();
    }

    public override void ShowRewardVideoAD(string unitId)
    {
        ShowRewardVideo();
    }

    /// <summary>
    /// Like the other overrides, this needs Init first or rewardedVideoAd is null.
    /// </summary>
    public override bool IsRewardADReady(string unitId)
    {
        return rewardedVideoAd.IsReady();
    }
    
    
    public void HandleOnAdLoaded(object sender, EventArgs args)
    {
        print("HandleOnAdLoaded event received");
        // Load results go to the base class as success or failure for rewardUnitId.
        TriggerAdLoad(rewardUnitId, true);
    }

    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleOnAdFailedToLoad event received with error: " + args.AdError.ToString());
        TriggerAdLoad(rewardUnitId, false);
    }

    public void HandleOnAdShown(object sender, EventArgs args)
    {
        print("HandleOnAdShown event received");
        TriggerAdShow(rewardUnitId, true);
    }

    public void HandleOnAdClicked(object sender, EventArgs args)
    {
        print("HandleOnAdClicked event received");
    }

    public void HandleOnAdClosed(object sender, EventArgs args)
    {

        print("HandleOnAdClosed event received");
        TriggerAdClose(rewardUnitId);

        // Reloading on close keeps an ad queued for the next ShowRewardVideoAD.
        PreloadRewardVideo();
    }

    public void HandleOnVideoStarted(object sender, EventArgs args)
    {
        print("HandleOnVideoStarted event received");
    }

    public void HandleOnVideoCompleted(object sender, EventArgs args)
    {
        print("HandleOnVideoCompleted event received");
    }

    public void HandleOnRewarded(object sender, RewardedEventArgs args)
    {
        // Reward type and amount are read only for the log; the base class learns only that a
        // reward was earned.
        string type = args.RewardItem.GetRewardType();
        int amount = args.RewardItem.GetAmount();
        print("HandleOnRewarded event received for: " + type + ", " + amount);

        TriggerAdReceiveReward(rewardUnitId, true);
    }

    public void HandleOnRewardFailed(object sender, EventArgs args)
    {
        // Reports the failed reward under the same unit id.
        TriggerAdReceiveReward(rewardUnitId, false);
        print("HandleOnRewardFailed event received");
    }
    #endregion
    

}
