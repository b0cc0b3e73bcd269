/*
 * Caches the quit dialog's background, top bar, close, leave and stay buttons and info text by
 * fixed child paths in Awake. QuitPanel reads these after GetComponent to attach its listeners,
 * and any renamed path makes Awake throw.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuitPanelCom : MonoBehaviour
{
    public Image BGImg;
    public Image TopImg;
    public Button CloseBtn;
    public Text TitleTxt;
    public Button LeaveBtn;
    public Button StayBtn;
    public Image XImg;
    public Text InfoTxt;
    private void Awake()
    {
        BGImg = transform.Find("BGImg").GetComponent<Image>();
        TopImg = transform.Find("Root/TopBar/TopImg").GetComponent<Image>();
        CloseBtn = transform.Find("Root/TopBar/CloseBtn").GetComponent<Button>();
        TitleTxt = transform.Find("Root/TopBar/TitleTxt").GetComponent<Text>();
        LeaveBtn = transform.Find("Root/Middle/WaitGo/LeaveBtn").GetComponent<Button>();
        StayBtn = transform.Find("Root/Middle/WaitGo/StayBtn").GetComponent<Button>();
        XImg = transform.Find("Root/TopBar/CloseBtn/XImg").GetComponent<Image>();
        InfoTxt = transform.Find("Root/Middle/WaitGo/Info/InfoTxt").GetComponent<Text>();
    }
}
