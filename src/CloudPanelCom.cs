/*
 * Binds the cloud panel's images, texts and cloud objects to fields by fixed child paths in Awake,
 * for CloudPanel to drive. Moving or renaming these children breaks the lookups. LeftImg and
 * LeftCloudGo resolve the same child, as do the right pair.
 */
using UnityEngine;
using UnityEngine.UI;

public class CloudPanelCom:MonoBehaviour
{
    public Image BGImg;
    public Image LeftImg;
    public Image RightImg;
    public Text TownNameTxt;
    public Text CoinTxt;
    public Image CoinIconImg;
    public GameObject LeftCloudGo;
    public GameObject RightCloudGo;

    private void Awake()
    {
        BGImg = transform.Find("BGImg").GetComponent<Image>();
        LeftImg = transform.Find("Root/Left").GetComponent<Image>();
        RightImg = transform.Find("Root/Right").GetComponent<Image>();
        TownNameTxt = transform.Find("BGImg/InfoGo/BGImg/TownNameTxt").GetComponent<Text>();
        CoinTxt = transform.Find("BGImg/InfoGo/BGImg/TownNameTxt/CoinTxt").GetComponent<Text>();
        CoinIconImg = transform.Find("BGImg/InfoGo/BGImg/TownNameTxt/CoinTxt/CoinIcon").GetComponent<Image>();
        LeftCloudGo = transform.Find("Root/Left").gameObject;
        RightCloudGo = transform.Find("Root/Right").gameObject;
    }
}
