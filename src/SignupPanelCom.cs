/*
 * Caches the signup dialog's images, buttons, texts and three state sections by looking up fixed
 * child paths under this object. SignupPanel reads them through its m_panel field.
 */
using UnityEngine;
using UnityEngine.UI;

public class SignupPanelCom : MonoBehaviour
{
    public Image BGImg;
    public Image TopImg;
    public Button CloseBtn;
    public Text TitleTxt;
    public Button YesBtn;
    public Button NoBtn;
    public Button VideoBtn;
    public Button DiamondBtn;
    public Button Reduce2HBtn;
    
    public Image XImg;
    public Image IconImg;
    public Text DiamondTxt;

    public Text AskInfoTxt;
    public Text GetInfoTxt;
    public Text WaitInfoTxt;
    public GameObject WaitGo;
    public GameObject GetGo;
    public GameObject AskGo;

    /// <summary>
    /// Each lookup depends on the exact hierarchy. If a child is renamed or moved, Find returns
    /// null and the chained GetComponent call throws.
    /// </summary>
    private void Awake()
    {
        BGImg = transform.Find("BGImg").GetComponent<Image>();
        TopImg = transform.Find("Root/TopBar/TopImg").GetComponent<Image>();
        TitleTxt = transform.Find("Root/TopBar/TitleTxt").GetComponent<Text>();
        XImg = transform.Find("Root/TopBar/CloseBtn/XImg").GetComponent<Image>();
        IconImg = transform.Find("Root/Middle/AskGo/YesBtn/IconImg").GetComponent<Image>();
        DiamondTxt = transform.Find("Root/Middle/GetGo/DiamondBtn/DiamondTxt").GetComponent<Text>();
        
        CloseBtn = transform.Find("Root/TopBar/CloseBtn").GetComponent<Button>();
        YesBtn = transform.Find("Root/Middle/AskGo/YesBtn").GetComponent<Button>();
        NoBtn = transform.Find("Root/Middle/AskGo/NoBtn").GetComponent<Button>();
        VideoBtn = transform.Find("Root/Middle/GetGo/VideoBtn").GetComponent<Button>();
        DiamondBtn = transform.Find("Root/Middle/GetGo/DiamondBtn").GetComponent<Button>();
        // The Wait section's button is also named VideoBtn in the hierarchy. It is stored as
        // Reduce2HBtn, separate from the Get section's VideoBtn.
        Reduce2HBtn = transform.Find("Root/Middle/WaitGo/VideoBtn").GetComponent<Button>();
        
        WaitGo = transform.Find("Root/Middle/WaitGo").gameObject;
        GetGo = transform.Find("Root/Middle/GetGo").gameObject;
        AskGo = transform.Find("Root/Middle/AskGo").gameObject;

        // Each section has its own Info/InfoTxt child, so these are three distinct text objects.
        AskInfoTxt = transform.Find("Root/Middle/AskGo/Info/InfoTxt").GetComponent<Text>();
        GetInfoTxt = transform.Find("Root/Middle/GetGo/Info/InfoTxt").GetComponent<Text>();
        WaitInfoTxt = transform.Find("Root/Middle/WaitGo/Info/InfoTxt").GetComponent<Text>();
    }
}
