/*
 * Runs one shop's production on a timer. Once SetShop has stored the shop id, interval and model
 * level, Update calls MakeOneProduct whenever the interval has passed while the area is open. Each
 * product raises OnFinishProduce with the worker count, this area and the shop id, which
 * BaseShopCom uses to add stock. It also raises OnCreateProgress for the progress display at
 * progressTrans. The model level picks from unlockWorkerNum how many workers are shown, and
 * SetOpen and SetShopModelLv re-apply that count so worker visibility follows the open flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class BaseProduceAreaCom : MonoBehaviour
{
    public List<BaseShopWorkerCom> workers = new List<BaseShopWorkerCom>();
    /// <summary>
    /// Worker count per model level, indexed by splitLvlModelLv, so it needs an entry for every
    /// level in use.
    /// </summary>
    public List<int> unlockWorkerNum = new List<int>();
    public List<Transform> progressList = new List<Transform>();
    protected float prodPreSec;
    protected int workerNum;
    protected int shopId;
    protected float prodSec;
    /// <summary>
    /// Starts at 0, so the first product comes once Time.time reaches the interval.
    /// </summary>
    float lastProduceTime;
    protected int splitLvlModelLv = 0;
    public Transform progressTrans;
    protected bool isOpen;
    public void SetShop(int sid, float psec, int modelLvl)
    {
        shopId = sid;
        prodSec = psec;
        splitLvlModelLv = modelLvl;
        RefreshProducerNum();
        SetProduceSec(prodSec);
    }

    public void SetProduceSec(float s)
    {
        prodPreSec = s;
    }

    void Update()
    {
        if (isOpen)
        {
            if (Time.time - lastProduceTime >= GetProduceSec())
            {
                lastProduceTime = Time.time;
                MakeOneProduct();
            }
        }
    }

    public void AddQuickProduceEff(float sec)
    {
        for (int i = 0; i < workers.Count; i++)
        {
            var workerGo = workers[i].activeGos.Find(o => o.GetComponent<UnityEngine.AI.NavMeshAgent>() != null);
            GameObject eff = Mgr.effectMgr.CreateEffect("SpdUpEff", workerGo.transform.position, true, sec);
            eff.transform.SetParent(workerGo.transform);
            eff.transform.localScale = Vector3.one;
            eff.transform.localPosition = Vector3.zero;
        }
    }
    float GetProduceSec()
    {
        // Quick-produce mode replaces every shop's interval with a fixed half second.
        if (GameStatic.quickProduce)  return 0.5f;
        else
        {
            return prodPreSec;
        }
    }

    void MakeOneProduct()
    {
        EvtDispatcher.Trigger(Events.OnFinishProduce, workerNum, this, shopId);
        EvtDispatcher.Trigger(Events.OnCreateProgress, progressTrans, Vector3.zero, GetProduceSec());
    }
    public void RefreshProducerNum()
    {
        // Example: with unlockWorkerNum [1, 2, 3] and level 1, workers 0 and 1 follow isOpen and
        // all others are hidden.
        workerNum = this.unlockWorkerNum[splitLvlModelLv];
        for (int i = 0; i < workers.Count; i++)
        {
            if (i < workerNum)
            {
                workers[i].SetShopModelAndAnimLv(splitLvlModelLv, isOpen);
            }
            else
            {
                workers[i].SetShopModelAndAnimLv(splitLvlModelLv, false);
            }
        }
    }

    void RefreshProgressTransform()
    {
        if (progressList.Count != 0 && progressList.Count > splitLvlModelLv)
        {
            progressTrans.transform.position = progressList[splitLvlModelLv].position;
        }
    }

    public virtual void SetShopModelLv(int lv, BaseSplitLevelShopCom splitShop)
    {
        this.splitLvlModelLv = lv;
        RefreshProducerNum();
        RefreshProgressTransform();
    }

    public virtual void SetOpen(bool flag)
    {
        isOpen = flag;
        RefreshProducerNum();
    }
}
