/*
 * Looks up the tutorial overlay's images, texts, buttons and objects by child path when the
 * component wakes, so TutorialPanel can use them as fields. A child missing at its path makes
 * Awake throw.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TutorialPanelCom : MonoBehaviour
{
	public Image BGImg;
	public Image CarToonIconImg;
	public Text InfoTxt;
	public Text TapToContinueTxt;
	public Material MaskMaterial;
	public GameObject BottomInfoContainer;
	public Button TapToContinueBtn;
	public Button SkipBtn;
	public GameObject StockNotEnoughIconGo;
	public GameObject HandGo;
	
	private void Awake()
	{
		BGImg = transform.Find("BGImg").GetComponent<Image>();
		CarToonIconImg = transform.Find("Bottom/CarToonIconImg").GetComponent<Image>();
		InfoTxt = transform.Find("Bottom/InfoTxt").GetComponent<Text>();
		TapToContinueTxt = transform.Find("Bottom/TapToContinueTxt").GetComponent<Text>();
		// Taken from the background image, so the shader values TutorialPanel sets land on that
		// image's material.
		MaskMaterial = transform.Find("BGImg").GetComponent<Image>().material;
		BottomInfoContainer = transform.Find("Bottom").gameObject;
		// The tap-to-continue button sits on the same object as its text.
		TapToContinueBtn = transform.Find("Bottom/TapToContinueTxt").GetComponent<Button>();
		SkipBtn = transform.Find("Top/TapToSkipTxt").GetComponent<Button>();
		StockNotEnoughIconGo = transform.Find("Middle/IconImg").gameObject;
		HandGo = transform.Find("HandRoot").gameObject;
	}
}
