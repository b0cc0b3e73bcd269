/*
 * Plays a cloud-curtain transition over a scene change. Two cloud images slide in from off-screen
 * while the background fades to opaque white. A localized caption then cycles trailing dots until
 * the scene manager stops reporting loading, and the destination name and coin multiplier appear
 * before the clouds slide back out. Init fetches the CloudPanelCom references, so it must run
 * before any play method. PlaySceneChangeAnim drives the whole sequence with timed awaits and
 * closes the panel itself at the end.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine;
using CFramework;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

public class CloudPanel : UIObject
{
    /// <summary>
    /// The in and out positions are swapped between PlaySceneOut and PlaySceneIn, so editing one
    /// pair changes both directions of the slide.
    /// </summary>
    private Vector3 leftCloudInPos = new Vector3(-330f, 0, 0f);
    private Vector3 rightCloudInPos = new Vector3(280, 0, 0f);
    //这里的增加值取决于美术的素材大小(619+4 - -330+-330+1200+4)
    private Vector3 leftCloudOutPos = new Vector3(-1330f, 0, 0f);
    private Vector3 rightCloudOutPos = new Vector3(1480f, 0, 0f);
    /// <summary>
    /// This duration in seconds applies to every cloud move and fade, and the awaited delays derive
    /// from it: 2f gives waits of 2000 ms.
    /// </summary>
    private float ANIM_SEC = 2f;

    public CloudPanelCom m_panel;

    public override void Init()
    {
        base.Init();
        this.m_panel = m_go.GetComponent<CloudPanelCom>();
        isSystemUI = true;
    }

    /// <summary>
    /// Covers the screen. Positions and the background colour are reset first, so each call starts
    /// from the same state: clouds from the out positions and the background from fully
    /// transparent.
    /// </summary>
    public void PlaySceneOut()
    {
        m_panel.LeftCloudGo.transform.localPosition = leftCloudOutPos;
        m_panel.RightCloudGo.transform.localPosition = rightCloudOutPos;
        m_panel.LeftCloudGo.transform.DOLocalMove(leftCloudInPos, ANIM_SEC);
        m_panel.RightCloudGo.transform.DOLocalMove(rightCloudInPos, ANIM_SEC);
        m_panel.BGImg.color = new Color(1, 1, 1, 0);
        m_panel.BGImg.DOColor(Color.white, ANIM_SEC);
    }

    /// <summary>
    /// Uncovers the screen, mirroring PlaySceneOut: clouds go from the in to the out positions
    /// while the background fades from white to transparent.
    /// </summary>
    public void PlaySceneIn()
    {
        m_panel.LeftCloudGo.transform.localPosition = leftCloudInPos;
        m_panel.RightCloudGo.transform.localPosition = rightCloudInPos;
        m_panel.LeftCloudGo.transform.DOLocalMove(leftCloudOutPos, ANIM_SEC);
        m_panel.RightCloudGo.transform.DOLocalMove(rightCloudOutPos, ANIM_SEC);
        m_panel.BGImg.color = Color.white;
        m_panel.BGImg.DOColor(new Color(1, 1, 1, 0), ANIM_SEC);
    }

    private void TakeToTopLayer()
    {
        // Needs a Canvas on the same object as CloudPanelCom; the high sorting order draws the
        // transition above lower-ordered canvases.
        m_panel.GetComponent<Canvas>().sortingOrder = 9999;
    }

    /// <summary>
    /// 场景切换过渡,会自动Close
    /// </summary>
    public async void PlaySceneChangeAnim(string townName, string coinMulti)
    {
        TakeToTopLayer();
        PlaySceneOut();
        // The cover animation finishes before the clouds fade and the caption appears.
        await Task.Delay((int)ANIM_SEC * 1000);

        var leftImg = m_panel.LeftCloudGo.GetComponent<Image>();
        var rightImg = m_panel.RightCloudGo.GetComponent<Image>();
        // Only the cloud images turn transparent; the background stays opaque white behind the
        // caption, which fades from clear to black.
        leftImg.DOColor(new Color(1, 1, 1, 0), ANIM_SEC);
        rightImg.DOColor(new Color(1, 1, 1, 0), ANIM_SEC);

        m_panel.TownNameTxt.text = Mgr.localizationMgr.GetStr("CloudPanelInfo");
        m_panel.TownNameTxt.color = new Color(0, 0, 0, 0);
        m_panel.TownNameTxt.DOColor(Color.black, ANIM_SEC);
        await Task.Delay((int)ANIM_SEC * 1000);

        int index = 0;
        // Polls every 500 ms. index runs 1, 2, 3, 0, 1 and so on, and the caption is rebuilt from
        // the base string each tick, so it shows one, two, three and then no dots.
        while (Mgr.sceneMgr.IsLoadingScene())
        {
            index++;
            if (index == 4)
            {
                index = 0;
            }
            var tip = Mgr.localizationMgr.GetStr("CloudPanelInfo");
            for (int i = 0; i < index; i++)
            {
                tip += ".";
            }
            m_panel.TownNameTxt.text = tip;
            await Task.Delay(500);
        }
        await Task.Delay(500);

        m_panel.TownNameTxt.text = Mgr.localizationMgr.GetStr(townName);
        m_panel.CoinTxt.gameObject.SetActive(true);
        m_panel.CoinTxt.text = "x" + coinMulti;
        await Task.Delay(1000);

        leftImg.DOColor(Color.white, ANIM_SEC);
        rightImg.DOColor(Color.white, ANIM_SEC);
        // The text fades last ANIM_SEC + 0.5 = 2.5 s, and the following wait of 2000 + 1000 = 3000
        // ms outlasts them.
        m_panel.TownNameTxt.DOColor(new Color(0, 0, 0, 0), ANIM_SEC + 0.5f);
        m_panel.CoinTxt.DOColor(new Color(1, 1, 1, 0), ANIM_SEC + 0.5f);
        m_panel.CoinIconImg.DOColor(new Color(1, 1, 1, 0), ANIM_SEC + 0.5f);
        await Task.Delay(((int)ANIM_SEC * 1000) + 1000);

        // The coin text is hidden before uncovering, and the panel closes itself once the uncover
        // animation has had ANIM_SEC to run.
        m_panel.CoinTxt.gameObject.SetActive(false);
        PlaySceneIn();
        await Task.Delay((int)ANIM_SEC * 1000);

        Mgr.uiMgr.Close<CloudPanel>(false, true);
    }

    public override void Close()
    {
        base.Close();
    }
}
