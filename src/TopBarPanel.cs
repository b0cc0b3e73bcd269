/*
 * Keeps the top bar's coin and diamond counters in step with SaveStatic and plays the reward
 * effects. Change events refresh the counters and float the difference above them. OnCoinAnim and
 * OnDiamondAnim send icon clones from a start point to the counter, and credit the amount only
 * after a delay. Tapping the coin button opens a per-shop profit list, which an update callback
 * closes on the next held press.
 */
using System;
using System.Collections.Generic;
using CFramework;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using BigInteger = System.Numerics.BigInteger;

public class TopBarPanel : UIObject
{
    public TopBarPanelCom m_panel;
    
    public override void Init()
    {
        base.Init();
        m_panel = m_go.GetComponent<TopBarPanelCom>();
        InitDatas();
        InitEvents();
        HideProfitNum();
    }

    /// <summary>
    /// Returns a fixed 999 instead of the base class value.
    /// </summary>
    public override int GetCurrentSortLayer()
    {
        return 999;
    }

    /// <summary>
    /// Clones made for the profit list, kept so they can be destroyed before a rebuild or on hide.
    /// </summary>
    private List<GameObject> profitGos = new List<GameObject>();

    private void InitDatas()
    {
        // Called with null so the counters are set without a fly-up text.
        OnCoinChange(null);
        OnDiamondChange(null);
    }

    public void DisableDiamondBtn()
    {
        m_panel.DiamondBtn.interactable = false;
    }

    public void EnableDiamondBtn()
    {
        m_panel.DiamondBtn.interactable = true;
    }
    private void InitEvents()
    {
        m_panel.DiamondBtn.onClick.AddListener(OnClickDiamond);
        m_panel.CoinBtn.onClick.AddListener(OnClickCoin);
        EvtDispatcher.AddListener(Events.OnCoinChange,OnCoinChange);
        EvtDispatcher.AddListener(Events.OnDiamondChange,OnDiamondChange);
        EvtDispatcher.AddListener(Events.OnCoinAnim,OnCoinAnim);
        EvtDispatcher.AddListener(Events.OnDiamondAnim,OnDiamondAnim);

    }

    void OnCoinAnim(object[] args)
    {
        // The payload is the position, then the amount. The amount must be a boxed BigInteger here
        // and a boxed int for diamonds, or the unboxing cast throws.
        Vector3 pos = (Vector3)args[0];
        BigInteger coin = (BigInteger)args[1];
        
        CreateCoinEffect(pos, coin);
    }
    
    void OnDiamondAnim(object[] args)
    {
        Vector3 pos = (Vector3)args[0];
        int diamond = (int)args[1];
        
        CreateGemEffect(pos, diamond);
    }
    /// <summary>
    /// Plays the sound and launches 15 icons 0.02 s apart, then waits 0.5 s before adding the
    /// coins, roughly 0.8 s after the call. Each await resumes on Unity's main thread, so the loop
    /// can call Unity APIs.
    /// </summary>
    public async void CreateCoinEffect(Vector3 pos, BigInteger coin)
    {   
        Mgr.audioMgr.PlayResourceSound();
        for (int i = 0; i < 15; ++i)
        {
            await System.Threading.Tasks.Task.Delay(TimeSpan.FromSeconds(0.02f));
            CreateCoinAnim(pos, m_panel.CoinPrefab, m_panel.IconImg.transform.position);   
        }

        await System.Threading.Tasks.Task.Delay(TimeSpan.FromSeconds(0.5f));
        SaveStatic.SetCoin(SaveStatic.GetCoin() + coin);
    }
    
    public async void CreateGemEffect(Vector3 pos, int diamond)
    {
        Mgr.audioMgr.PlayResourceSound();
        for (int i = 0; i < 15; ++i)
        {
            await System.Threading.Tasks.Task.Delay(TimeSpan.FromSeconds(0.02f));
            CreateCoinAnim(pos, m_panel.DiamondPrefab, m_panel.DiamondIconImg.transform.position);   
        }

        await System.Threading.Tasks.Task.Delay(TimeSpan.FromSeconds(0.5f));
        SaveStatic.SetDiamond(SaveStatic.GetDiamond() + diamond);
    }

    /// <summary>
    /// Each clone gets the template's parent and a random tilt of up to 90 degrees either way. It
    /// starts at pos, converted into the parent's local space. It bursts to a random point in an
    /// ellipse of radius 150 in x and 200 in y: insideUnitCircle (0.5, -0.2) gives an offset of
    /// (75, -40). It then flies to toPos over another 0.5 s and is destroyed.
    /// </summary>
    void CreateCoinAnim(Vector3 pos, GameObject prefab, Vector3 toPos)
    {
        Transform parent = prefab.transform.parent;
        GameObject coin = GameObject.Instantiate(prefab);
        coin.transform.SetParent(parent);
        coin.transform.localScale = Vector3.one;
        coin.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, UnityEngine.Random.Range(-90f, 90f)));
        coin.SetActive(true);

        Vector3 startPos = parent.InverseTransformPoint(pos);
        Vector2 rad = UnityEngine.Random.insideUnitCircle;
        coin.transform.localPosition = startPos;
        coin.transform.DOLocalMove(new Vector3(startPos.x + rad.x * 150, startPos.y + rad.y * 200, 0), 0.5f).onComplete =
            () =>
            {
                coin.transform.DOLocalMove(parent.InverseTransformPoint(toPos), 0.5f).onComplete =
                    () =>
                    {
                        GameObject.Destroy(coin);
                    };
            };
    }

    /// <summary>
    /// Hide and Show only toggle the panel object, so listeners stay registered while it is hidden.
    /// </summary>
    public override void Hide()
    {
        m_panel.gameObject.SetActive(false);
    }
    public override void Show()
    {
        m_panel.gameObject.SetActive(true);
    }
    void OnClickDiamond()
    {
        
    }
    
    void OnClickCoin()
    {
        m_panel.ProfitGo.SetActive(true);
        InitProfitNum();
        if (SupportBehavior.inst != null)
        {
            SupportBehavior.inst.m_onUpdate.Add(OnUpdate);
        }
    }

    void OnUpdate()
    {
        // Any frame with the primary mouse button held closes the list and unregisters this
        // callback.
        if (Input.GetMouseButton(0))
        {
            
            HideProfitNum();
            if (SupportBehavior.inst != null)
            {
                SupportBehavior.inst.m_onUpdate.Remove(OnUpdate);
            }
        }
    }

    void ClearProfitGos()
    {
        for (int i = 0; i < profitGos.Count; i++)
        {
            GameObject.Destroy(profitGos[i]);
        }
        profitGos.Clear();
    }
    /// <summary>
    /// Rebuilds from scratch. Old clones are destroyed, then one copy of the profitItem template is
    /// added for each open shop, showing its name, its profit as the amount plus "/min", and its
    /// icon.
    /// </summary>
    void InitProfitNum()
    {
        ClearProfitGos();
        var allModels = SaveStatic.GetAllShopModels();
        for (int i = 0; i < allModels.Count; i++)
        {
            if (allModels[i].IsOpen())
            {
                GameObject go = GameObject.Instantiate(m_panel.profitItem.gameObject);
                go.transform.SetParent(m_panel.profitItem.transform.parent);
                go.transform.localScale = Vector3.one;
                go.SetActive(true);
                var txt = allModels[i].GetName();
                var profit = SaveStatic.GetCurrentShopProfitPerminById(allModels[i].GetId()).GetNumStr() + "/min";
                var icon = allModels[i].GetIcon();
        
                go.GetComponent<TopBarPanelProfitItemCom>().SetData(txt, profit, icon);
                profitGos.Add(go);
            }
        }
    }
    
    void HideProfitNum()
    {
        ClearProfitGos();
        m_panel.ProfitGo.SetActive(false);
    }

    void OnCoinChange(object[] args = null)
    {
        BigInteger current = SaveStatic.GetCoin();
        string coinStr = current.GetNumStr();
        m_panel.CoinTxt.text = coinStr;
        // Only event calls carry the previous amount in args[0], and the fly-up shows the current
        // amount minus it.
        if (args != null)
        {
            BigInteger old = (BigInteger)args[0];
            BigInteger dif = current - old;
            MakeTxtFlyUp(m_panel.CoinTxt, dif);
        }
        
    }

    void MakeTxtFlyUp(Text txt,BigInteger num)
    {
        // The clone copies the text's parent, rotation and scale and starts 30 units higher. It
        // rises 50 more over 1 s while fading to transparent white, then is destroyed. A gain of
        // 250 shows "+250"; zero shows "0".
        GameObject txtGo = GameObject.Instantiate(txt.gameObject);
        txtGo.transform.SetParent(txt.transform.parent);
        txtGo.transform.localPosition = txt.transform.localPosition +
                                        new Vector3(0, 30, 0);
        txtGo.transform.localRotation = txt.transform.localRotation;
        txtGo.transform.localScale = txt.transform.localScale;
        Text coinTxt = txtGo.GetComponent<Text>();
        // GetNumStr of a negative number carries its own sign.
        coinTxt.text = (num > 0 ? "+" : "") + num.GetNumStr();
        Tweener anim = txtGo.transform.DOLocalMove(
            txtGo.transform.localPosition + new Vector3(0, 50, 0), 1f);
        coinTxt.DOColor(new Color(1, 1, 1, 0), 1f);
        anim.onComplete = () => { GameObject.Destroy(txtGo); };
    }

    void OnDiamondChange(object[] args = null)
    {
        BigInteger current = SaveStatic.GetDiamond();
        m_panel.DiamondTxt.text = current.ToString();
        if (args != null)
        {
            // args[0] must be a boxed long. It is unboxed to long first, then widened to
            // BigInteger.
            BigInteger old = (BigInteger)((long)args[0]);
            MakeTxtFlyUp(m_panel.DiamondTxt,current - old);
        }
    }

    /// <summary>
    /// Removes every handler registered in InitEvents, plus the update callback that OnClickCoin
    /// may have added.
    /// </summary>
    public override void Close()
    {
        if (SupportBehavior.inst != null)
        {
            SupportBehavior.inst.m_onUpdate.Remove(OnUpdate);
        }
        m_panel.DiamondBtn.onClick.RemoveListener(OnClickDiamond);
        m_panel.CoinBtn.onClick.RemoveListener(OnClickCoin);
        EvtDispatcher.RemoveListener(Events.OnCoinChange,OnCoinChange);
        EvtDispatcher.RemoveListener(Events.OnDiamondChange,OnDiamondChange);
        EvtDispatcher.RemoveListener(Events.OnCoinAnim,OnCoinAnim);
        EvtDispatcher.RemoveListener(Events.OnDiamondAnim,OnDiamondAnim);

        base.Close();
    }
}
