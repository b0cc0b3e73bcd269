/*
 * Binds the settings panel's buttons, toggles and privacy subview to fields by fixed child paths
 * in Awake, for ConfigPanel to use after Init. Grid items map to settings by position: Item1 is
 * music, Item2 sound, Item3 perspective, Item4 restore and Item5 support. The privacy subview has
 * its own grid, where Item2 is the privacy toggle.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConfigPanelCom : MonoBehaviour
{
    public Button CloseBtn;
    public ConfigPanelToggle musicToggle;
    public ConfigPanelToggle soundToggle;
    public ConfigPanelToggle perspectiveToggle;
    public ConfigPanelToggle privacyToggle;
    public Button supportBtn;
    public Button privacyCloseBtn;
    public Button privacyEnterBtn;
    public Button privacyLinkBtn;
    public Button restoreBtn;
    public GameObject privacyGo;
    private void Awake()
    {
        CloseBtn = transform.Find("Root/TopBar/CloseBtn").GetComponent<Button>();
        musicToggle = transform.Find("Root/Middle/Grid/Item1/ClickBtn").GetComponent<ConfigPanelToggle>();
        soundToggle = transform.Find("Root/Middle/Grid/Item2/ClickBtn").GetComponent<ConfigPanelToggle>();
        perspectiveToggle = transform.Find("Root/Middle/Grid/Item3/ClickBtn").GetComponent<ConfigPanelToggle>();
        supportBtn = transform.Find("Root/Middle/Grid/Item5/ClickBtn").GetComponent<Button>();
        // privacyGo is the container ConfigPanel shows and hides. The privacy close button, link
        // button and toggle all sit inside it, so hiding it hides them too.
        privacyGo = transform.Find("Root/Privacy").gameObject;
        privacyCloseBtn = transform.Find("Root/Privacy/PrivacyTopBar/CloseBtn").GetComponent<Button>();
        privacyEnterBtn = transform.Find("Root/Bottom/PrivacyBtn").GetComponent<Button>();
        privacyLinkBtn = transform.Find("Root/Privacy/Grid/PrivacyBtn").GetComponent<Button>();
        restoreBtn = transform.Find("Root/Middle/Grid/Item4/ClickBtn").GetComponent<Button>();
        privacyToggle = transform.Find("Root/Privacy/Grid/Item2/ClickBtn").GetComponent<ConfigPanelToggle>();
    }
    
}
