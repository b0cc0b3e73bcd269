/*
 * Runs the settings panel. Init loads the saved SettingInfo once to set the four toggles' starting
 * states, then wires toggle callbacks and button listeners. Sound and music changes go to the
 * audio manager. Perspective and privacy are written straight back into saved settings, and the
 * perspective toggle also switches the scene camera mode. Init adds a mask through the UI manager,
 * and Close removes that mask and detaches button listeners before base.Close.
 */
using UnityEngine;
using UnityEngine.UI;
using CFramework;
using System.Runtime.CompilerServices;

public class ConfigPanel : UIObject
{
    public ConfigPanelCom m_panel;
    public override void Init()
    {
        base.Init();

        this.m_panel = m_go.GetComponent<ConfigPanelCom>();
        Mgr.uiMgr.AddMask(this);
        InitData();
        InitEvents();
    }

    private void InitData()
    {
        // All four toggle states come from one load; the privacy detail view always starts hidden.
        var s = Mgr.saveMgr.Load<SettingInfo>();
        var music = s.bgm;
        var sound = s.sound;
        var view = s.perspective;
        var privacy = s.privacy;
        m_panel.soundToggle.SetEnable(sound);
        m_panel.musicToggle.SetEnable(music);
        m_panel.perspectiveToggle.SetEnable(view);
        m_panel.privacyToggle.SetEnable(privacy);
        m_panel.privacyGo.SetActive(false);
    }
    private void InitEvents()
    {
        // The callbacks are assigned rather than added, so each toggle holds exactly one handler,
        // and a later assignment replaces it.
        m_panel.soundToggle.toggleCallback = OnToggleSound;
        m_panel.musicToggle.toggleCallback = OnToggleMusic;
        m_panel.perspectiveToggle.toggleCallback = OnTogglePerspective;
        m_panel.privacyToggle.toggleCallback = OnTogglePrivacy;
        m_panel.CloseBtn.onClick.AddListener(OnClickClose);
        m_panel.supportBtn.onClick.AddListener(OnClickSupport);
        m_panel.privacyCloseBtn.onClick.AddListener(OnClickClosePrivacy);
        m_panel.privacyEnterBtn.onClick.AddListener(OnClickEnterPrivacy);
        m_panel.privacyLinkBtn.onClick.AddListener(OnClickPrivacyLink);
        m_panel.restoreBtn.onClick.AddListener(OnClickRestore);
    }
    private void OnClickPrivacyLink()
    {
        Application.OpenURL("https://privacy.example/2019/03/privacy-policy.html");
    }
    private void OnClickRestore()
    {
    }
    private void OnRestoreResult(bool result)
    {
        var tipPanel = Mgr.uiMgr.Add<TipPanel>(true);
        tipPanel.ShowNotification(result  ? Mgr.localizationMgr.GetStr("ConfigPanelRestoreSucess") : Mgr.localizationMgr.GetStr("ConfigPanelRestoreFail"), 2f);
    }
    private void OnClickEnterPrivacy()
    {
        m_panel.privacyGo.SetActive(true);
    }
    private void OnClickClosePrivacy()
    {
        m_panel.privacyGo.SetActive(false);
    }
    /// <summary>
    /// This panel does not write SettingInfo for sound or music itself, unlike the perspective and
    /// privacy handlers.
    /// </summary>
    private void OnToggleSound(bool enable)
    {
        Mgr.audioMgr.EnableSound(enable);
    }
    private void OnToggleMusic(bool enable)
    {
        Mgr.audioMgr.EnableMusic(enable);
    }
    /// <summary>
    /// A load, modify and save round trip changes only the perspective flag, and an analytics event
    /// names the chosen view. If a ScreenControlCom exists, enabling perspective turns orthographic
    /// off, and disabling it turns orthographic on; Zoom(1f) is then called on it.
    /// </summary>
    private void OnTogglePerspective(bool enable)
    {
        var s = Mgr.saveMgr.Load<SettingInfo>();
        s.perspective = enable;
        Mgr.saveMgr.Save<SettingInfo>(s);
        Mgr.analyMgr.Event(enable ? "Data_PerspectiveView"  : "Data_DefaultView");

        var screenCom = GameObject.FindObjectOfType<ScreenControlCom>();
        if (screenCom != null)
        {
            screenCom.isOrthographic = !enable;
            screenCom.Zoom(1f);
        }
    }
    /// <summary>
    /// Privacy uses the same load, modify and save round trip, touching only the privacy flag.
    /// </summary>
    private void OnTogglePrivacy(bool enable)
    {
        var s = Mgr.saveMgr.Load<SettingInfo>();
        s.privacy = enable;
        Mgr.saveMgr.Save<SettingInfo>(s);
    }
    int testClicked = 0;
    void OnUpdate()
    {
        if (Input.GetMouseButtonDown(0))
        {
            testClicked++;
        }
    }
    private void OnClickSupport()
    {
        // The current application version is appended to the mail subject.
        Application.OpenURL("mailto:support@studio.example?subject=from Idle Medieval Town v" + Application.version);
    }
    private void OnClickClose()
    {
        Mgr.uiMgr.Close<ConfigPanel>();
    }
    public override void Close()
    {
        // This removes the mask added in Init before the listeners are detached and the base close
        // runs.
        Mgr.uiMgr.CloseMask(this);
        m_panel.CloseBtn.onClick.RemoveListener(OnClickClose);
        m_panel.supportBtn.onClick.RemoveListener(OnClickSupport);
        m_panel.privacyCloseBtn.onClick.RemoveListener(OnClickClosePrivacy);
        m_panel.privacyEnterBtn.onClick.RemoveListener(OnClickEnterPrivacy);
        m_panel.privacyLinkBtn.onClick.RemoveListener(OnClickPrivacyLink);
        base.Close();
    }
}
