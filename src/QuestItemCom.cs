/*
 * One quest row in a list. Set fills the texts and icons, stores the id and callback, and enables
 * the get button only for a finished quest whose reward is not yet taken. OnClickGet passes the id
 * and the button's world position to the callback, then disables the button. SetProgress updates
 * the bar and works out completion again from the progress value.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class QuestItemCom : MonoBehaviour {
    public GameObject finishIcon;
    public GameObject unfinishIcon;
    public Text titleTxt;
    public Text infoTxt;
    public Text rewardNumTxt;
    public GameObject coinIcon;
    public GameObject diamondIcon;
    public UGUIProgressBarCom progressBar;
    public Text progressTxt;
    public Button getBtn;

    public int id;
    private bool hasGotReward;
    public Action<int, Vector3> onClickGetCallback;

    public void Set(int i, bool finish, bool hasGot, string title, string info, string rewardNum, bool isDiamond, Action<int, Vector3> onClickGetCb) {
        id = i;
        hasGotReward = hasGot;
        finishIcon.SetActive(finish);
        unfinishIcon.SetActive(!finish);
        // For example, finish true with hasGot false enables the button, while either
        // finished-and-taken or unfinished leaves it off.
        getBtn.interactable = finish && !hasGot;
        titleTxt.text = title;
        infoTxt.text = info;
        rewardNumTxt.text = rewardNum;
        diamondIcon.SetActive(isDiamond);
        coinIcon.SetActive(!isDiamond);
        onClickGetCallback = onClickGetCb;
        getBtn.onClick.AddListener(OnClickGet);
    }

    public void OnClickGet() {
        // A null callback is skipped, but the button is still disabled.
        onClickGetCallback?.Invoke(id, getBtn.transform.position);
        getBtn.interactable = false;
    }

    public void SetProgress(string pTxt, float progress) {
        progressBar.SetProgress(progress);
        progressTxt.text = pTxt;
        // Completion uses exact equality with 1, so a progress of 0.999 keeps the button off and
        // shows the unfinished icon.
        getBtn.interactable = !hasGotReward && progress == 1;
        finishIcon.SetActive(progress == 1);
        unfinishIcon.SetActive(!(progress == 1));
    }
}
