/*
 * Looks up the loading screen's background, progress bar, percentage text and version text by
 * child path in Awake. LoadingPanel reads these fields after its Init.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingPanelCom : MonoBehaviour {
    public Image BGImg;
    public UGUIProgressBarCom ProgressBar;
    public Text LoadingProgressTxt;
    public Text VerTxt;

    private void Awake() {
        ProgressBar = transform.Find("BGImg/LoadingProgressBar").GetComponent<UGUIProgressBarCom>();
        BGImg = transform.Find("BGImg").GetComponent<Image>();
        LoadingProgressTxt = transform.Find("BGImg/LoadingProgressTxt").GetComponent<Text>();
        VerTxt = transform.Find("VerTxt").GetComponent<Text>();
    }
}
