using UnityEngine;

/// <summary>
/// One reward-video offer: shown for its duration (-1: until it is taken), then hidden and cooled
/// down before it may show again. An offer with a panel button shows it on the GamePanel; the
/// quick-coin offer sends a new gold deliveryman out instead.
/// </summary>
public class RewardVideoEvent {
    public enum eRewardVideoState {
        Hide,
        Show,
    }

    public eRewardVideoEventType type;
    public eRewardVideoState state = eRewardVideoState.Hide;
    public float lastShownSec;
    public float lastClickedSec;
    public float lastHideSec;

    private GamePanel panel;
    private float durationSec;
    private float cdSec;
    private bool showPanelBtn;

    public RewardVideoEvent(GamePanel pnl, eRewardVideoEventType t, float duration, float cd, bool panelBtn) {
        panel = pnl;
        type = t;
        durationSec = duration;
        cdSec = cd;
        showPanelBtn = panelBtn;
    }

    public void ShowBtn() {
        state = eRewardVideoState.Show;
        lastShownSec = Time.time;
        if (showPanelBtn) {
            panel.AddEventVideoRewardBtn(type);
        } else {
            TownCom town = Object.FindObjectOfType<TownCom>();
            if (town != null) {
                town.CreateGoldDeliveryman().StartRun();
            }
        }
    }

    /// <summary>
    /// The offer was taken.
    /// </summary>
    public void Click() {
        lastClickedSec = Time.time;
        Hide();
    }

    public void Refresh() {
        if (state == eRewardVideoState.Show && durationSec > 0 && Time.time - lastShownSec > durationSec) {
            Hide();
        }
    }

    public bool CanShow() {
        return state != eRewardVideoState.Show && Time.time - lastHideSec > cdSec;
    }

    private void Hide() {
        if (state == eRewardVideoState.Show && showPanelBtn) {
            panel.RemoveEventVideoRewardBtn(type);
        }
        state = eRewardVideoState.Hide;
        lastHideSec = Time.time;
    }
}
