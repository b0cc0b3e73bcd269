/*
 * Looks up the tip's background image and message text under fixed child paths when Awake runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class TipPanelCom : MonoBehaviour
{
    public Image BGImg;
    public Text NotificationTxt;
    private void Awake()
    {
        BGImg = transform.Find("Root/Middle/InfoContent/BGImg").GetComponent<Image>();
        NotificationTxt = transform.Find("Root/Middle/InfoContent/NotificationTxt").GetComponent<Text>();
    }
}
