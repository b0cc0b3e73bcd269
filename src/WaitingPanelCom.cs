/*
 * Resolves the waiting screen's background, title bar, loading image and info text by child path
 * on Awake. A child missing at its path makes Awake throw.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class WaitingPanelCom : MonoBehaviour
{
	public Image BGImg;
	public Image TopImg;
	public Text TitleTxt;
	public Image LoadingImg;
	public Text InfoTxt;
	void Awake()
    {
		BGImg = transform.Find("BGImg").GetComponent<Image>();
		TopImg = transform.Find("Root/TopBar/TopImg").GetComponent<Image>();
		TitleTxt = transform.Find("Root/TopBar/TitleTxt").GetComponent<Text>();
		LoadingImg = transform.Find("Root/Middle/WaitGo/LoadingImg").GetComponent<Image>();
		InfoTxt = transform.Find("Root/Middle/WaitGo/Info/InfoTxt").GetComponent<Text>();
	}
}
