/*
 * Rating dialog. Init logs a show event, binds the star buttons by index and wires the rate and
 * later buttons. Because show5StarGo is set true, the star group is shown and the url group
 * hidden. Rate sends the chosen count to analytics, then branches: 5 opens the store page, none
 * selected shakes the star row, and 1 to 4 opens a mail link. A mask is added in Init and removed
 * in Close.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using CFramework;


public class RateusPanel : UIObject
{
    public RateusPanelCom m_panel;
    /// <summary>
    /// Set to -1 until a star is tapped; the star handlers set it to 1 through 5.
    /// </summary>
    private int selectStar = -1;//选中的几颗星
    private const string IOS_URL = "itms-apps://itunes.apple.com/app/id";//iOS
    private const string GP_URL = "market://details?id=";//GP

    private bool show5StarGo;//显示5星还是显示url 即是否在GP渠道显示

    public override void Init()
    {
        base.Init();
        m_panel = m_go.GetComponent<RateusPanelCom>();
        show5StarGo = true;
        Mgr.analyMgr.ShowRate();

        // Only indices 0 to 4 get a handler, so any extra stars stay unbound, and a list shorter
        // than five leaves the higher handlers unused.
        for (int i = 0; i < m_panel.stars.Count; i++)
        {
            if (i == 0)
            {
                m_panel.stars[i].onClick.AddListener(OnClickStar1);
            }
            else if (i == 1)
            {
                m_panel.stars[i].onClick.AddListener(OnClickStar2);
            }
            else if (i == 2)
            {
                m_panel.stars[i].onClick.AddListener(OnClickStar3);
            }
            else if (i == 3)
            {
                m_panel.stars[i].onClick.AddListener(OnClickStar4);
            }
            else if (i == 4)
            {
                m_panel.stars[i].onClick.AddListener(OnClickStar5);
            }
        }
        m_panel.rateBtn.onClick.AddListener(OnClickRate);
        m_panel.cancelBtn.onClick.AddListener(OnClickLater);
        Mgr.uiMgr.AddMask(this);

        m_panel.starGo.SetActive(show5StarGo);
        m_panel.urlGo.SetActive(!show5StarGo);
    }
    public bool IsIOSAndRate()
    {
        return RateIOSUtils.GoToComment();
    }
    public void OnClickStar1()
    {
        LightUp(0);
        selectStar = 1;
    }
    public void OnClickStar2()
    {
        LightUp(1);
        selectStar = 2;
    }
    public void OnClickStar3()
    {
        LightUp(2);
        selectStar = 3;
    }
    public void OnClickStar4()
    {
        LightUp(3);
        selectStar = 4;
    }
    public void OnClickStar5()
    {
        LightUp(4);
        selectStar = 5;
    }
    private void OnClickRate()
    {
        if (show5StarGo)
        {
            Mgr.analyMgr.Rate(selectStar);
            if (selectStar == 5)//只有5星跳转市场
            {
                JumpToMarket();
            }
            else if (selectStar == -1)
            {
                // Killing the running tween and resetting the position first keeps repeated taps
                // from stacking offsets.
                m_panel.starRoot.DOKill();
                m_panel.starRoot.localPosition = Vector3.zero;
                m_panel.starRoot.DOPunchPosition(new Vector3(10, 10, 10), 0.5f, 10, 1);
            }
            else//4星以下给用户发邮件
            {
                // For example, with 3 stars: analytics gets 3, the mail link opens, the rated flag
                // is set and the panel closes.
                PlayerStatic.SetHasRateUs(true);
                Application.OpenURL("mailto:feedback@studio.example");
                ClosePanel();
            }
        }
        else
        {
            JumpToMarket();//评分跳转市场
        }
    }
    /// <summary>
    /// 下次评分
    /// </summary>
    private void OnClickLater()
    {
        // Later defers through PlayerStatic with an argument of 1 and closes without setting the
        // rated flag.
        PlayerStatic.AddRateTimeAfterHour(1);
        ClosePanel();
    }

    /// <summary>
    /// 选中点亮
    /// </summary>
    /// <param name="num"></param>
    private void LightUp(int num)
    {
        // Every star is reset to gray at unit scale, then those with index <= num turn yellow and
        // punch. For example, num 2 lights indices 0, 1 and 2.
        for (int i = 0; i < m_panel.stars.Count; i++)
        {
            m_panel.stars[i].image.color = Color.gray;
            m_panel.stars[i].transform.localScale = Vector3.one;

            if (i <= num)
            {
                m_panel.stars[i].transform.DOKill();
                m_panel.stars[i].transform.localScale = Vector3.one;
                m_panel.stars[i].image.color = Color.yellow;
                m_panel.stars[i].transform.DOPunchScale(new Vector3(0.3f, 0.3f, 0.3f), 0.5f, 10, 1);
            }
        }
    }
    /// <summary>
    /// 跳转市场
    /// </summary>
    private void JumpToMarket()
    {
        Application.OpenURL(GP_URL + Application.identifier);
        PlayerStatic.SetHasRateUs(true);
        ClosePanel();
    }
    /// <summary>
    /// 关闭界面
    /// </summary>
    private void ClosePanel()
    {
        Mgr.uiMgr.Close<RateusPanel>(true, false);
    }
    /// <summary>
    /// Removes the mask that Init added before base cleanup.
    /// </summary>
    public override void Close()
    {
        Mgr.uiMgr.CloseMask(this);
        base.Close();
    }


}
