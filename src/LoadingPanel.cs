/*
 * Loading-screen UIObject. Init fetches LoadingPanelCom, marks the panel as system UI, shows the
 * application version, and registers OnUpdate with SupportBehavior when that instance exists.
 * Close removes OnUpdate again. Each frame the text mirrors the bar's currentProgress as a
 * percentage.
 */
using CFramework;

public class LoadingPanel : UIObject {
    public LoadingPanelCom m_panel;

    public override void Init() {
        base.Init();
        m_panel = m_go.GetComponent<LoadingPanelCom>();
        isSystemUI = true;
        if (SupportBehavior.inst != null)
            SupportBehavior.inst.m_onUpdate.Add(OnUpdate);
        m_panel.VerTxt.text = UnityEngine.Application.version;
    }

    public float GetProgress() {
        return m_panel.ProgressBar.currentProgress;
    }

    private void OnUpdate() {
        // The "00" format pads to two digits: 0.05 shows "05" and 1 shows "100".
        m_panel.LoadingProgressTxt.text = (m_panel.ProgressBar.currentProgress * 100).ToString("00");
    }

    public void SetLoadingProgress(float v) {
        // Shows v immediately, but the next OnUpdate rewrites the text from the bar's
        // currentProgress.
        m_panel.LoadingProgressTxt.text = (v * 100).ToString("00");
        m_panel.ProgressBar.SetProgress(v);
    }

    public override void Close() {
        if (SupportBehavior.inst != null)
            SupportBehavior.inst.m_onUpdate.Remove(OnUpdate);
        base.Close();
    }
}
