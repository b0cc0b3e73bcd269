/*
 * Base for a shop's selling area that holds the seller spots and their open state, and drives
 * checkout while open. Update runs ServeNextBuyer every frame and the subclass's CheckQueue at
 * most every 0.1 s. A subclass supplies the queue handling: Join, fullness and ServeNext.
 * InitServSec must run after the subclass has filled sellers, since it applies the two serve times
 * to sellers 0 and 1 by index.
 */
using UnityEngine;
using System.Collections.Generic;

public class BaseSellAreaCom : MonoBehaviour {
	[SerializeField] protected List<Transform> waitPos = new List<Transform>(); 
	protected List<BaseSellPos> sellers = new List<BaseSellPos>();
	protected List<float> sellSecs = new List<float>();
	protected bool hasInited;
	protected bool isOpen;
	protected int shopId;
	protected int sellerNum;
	protected int splitLvlModelLv;
	protected int queueNum;
	protected BaseSplitLevelShopCom splitShop;
	protected bool hasNoGood;

	public virtual void Update () {
		if (isOpen) {
			ServeNextBuyer();
			if(Time.time - lastCheckTime >= 0.1f){
				lastCheckTime = Time.time;
				CheckQueue();
			}
		}
	}

	protected virtual void CheckQueue() {
		throw new System.NotImplementedException("No Impl In Func: CheckQueue()");
	}

	/// <summary>
	/// Each call appends both serve times, so indexes 0 and 1 keep the first call's values.
	/// </summary>
	public virtual void InitSellArea(int sid, int num, int qNum, float sec1, float sec2) {
		shopId = sid;
		sellerNum = num;
		queueNum = qNum;

		sellSecs.Add(sec1);
		sellSecs.Add(sec2);
		SetOpenedSellerNum(sellerNum);
	}

	public void InitServSec(){
		SetServeSec(0, sellSecs[0]);
		SetServeSec(1, sellSecs[1]);
	}

	public virtual void Join(BasePersonCom p) {
		throw new System.NotImplementedException("No implement for this func!");
	}

	public virtual int GetCurrentQueueNum() {
		throw new System.NotImplementedException("No implement for this func!");
	}

	public virtual void SetMaxQueueNum(int n) {
		throw new System.NotImplementedException("No implement for this func!");
	}

	public virtual void SetServeSec(int id, float sec) {
		sellers[id].SetServeSec(sec);
	}

	/// <summary>
	/// pos stays Vector3.zero unless the callback receives a wait position.
	/// </summary>
	public virtual Vector3 GetRandomWaitPos() {
		Vector3 pos = Vector3.zero;
		RandomUtils.RandomForeach<Transform>(waitPos, (p) => {
			pos = p.position;
			return true;
		});
		return pos;
	}

	public virtual void SetOpenedSellerNum(int num) {
		sellerNum = num;
		RefreshSellers();
	}

	/// <summary>
	/// Only the first sellerNum sellers follow isOpen, and the rest are closed. With sellerNum 1,
	/// two sellers and isOpen true, seller 0 opens and seller 1 closes.
	/// </summary>
	protected virtual void RefreshSellers() {
		for (int i = 0; i < sellers.Count; i++) {
			if(i < sellerNum){
				sellers[i].SetOpen(isOpen);
			} else {
				sellers[i].SetOpen(false);
			}
			
		}
	}

	public virtual bool IsFull() {
		throw new System.NotImplementedException("no impl in base sell area");
	}

	public virtual bool IsEmpty() {
		throw new System.NotImplementedException("no impl in base sell area");
	}

	protected virtual void ServeNext(BaseSellPos pos) {
		throw new System.NotImplementedException("No Impl!");
	}

	/// <summary>
	/// Returns at once when IsEmpty holds. The callback always returns false, so every open seller
	/// is visited in random order. A walking occupant is checked for arrival and on arrival starts
	/// serving, with a progress event 3 units above the spot. An arrived occupant starts serving.
	/// One served past GetServeSec leaves: it shops elsewhere when goods are out, or raises
	/// OnFinishSell 2 units above the spot. After that, or when the seller is empty, ServeNext
	/// pulls from its line.
	/// </summary>
	public void ServeNextBuyer(){
		if(IsEmpty()) {
			return;
		}
		RandomUtils.RandomForeach<BaseSellPos>(sellers, (pos)=>{
			if(pos.IsOpen()){
				if(!pos.IsEmpty()){
					if(!pos.HasArrive()) { //没到
						pos.CheckArrive();
						if(pos.HasArrive()){
							pos.StartServe();
							EvtDispatcher.Trigger(Events.OnCreateProgress, pos.posTrans, new Vector3(0f, 3f, 0f), pos.GetServeSec());
						}
					} else if(!pos.IsServing()) {//到了没开始
						pos.StartServe();
					} else if(pos.GetServeDuration() > pos.GetServeSec()) { //开始了，开始时间加上服务时间小于现在就自动下一个
						BasePersonCom p = pos.MoveOutQueue();
						if(hasNoGood){
							p.GoShopping();
							EvtDispatcher.Trigger(Events.OnLeaveBecauseNoGoods, p);
						} else {
							EvtDispatcher.Trigger(Events.OnFinishSell, p, this, shopId, pos.posTrans.position + new Vector3(0,2,0));
						}
						ServeNext(pos);
					}
				} else {
					ServeNext(pos);
				}
			}
			return false;
		});
	}

	/// <summary>
	/// Attaches a timed speed-up effect to every seller spot, open or not, centred on it at unit
	/// scale.
	/// </summary>
	public virtual void AddQuickSellEff(float sec){
		for (int i = 0; i < sellers.Count; i++) {
			var effectGo = Mgr.effectMgr.CreateEffect("SpdUpEff", sellers[i].posTrans.position, true, sec);
			effectGo.transform.SetParent(sellers[i].posTrans);
			effectGo.transform.localScale = Vector3.one;
			effectGo.transform.localPosition = Vector3.zero;
		}
	}

	public void SetNoStockGoods(bool flag){
		hasNoGood = flag;
	}

	public virtual void SetShopModelLv(int lv, BaseSplitLevelShopCom sShop){
		splitLvlModelLv = lv;
		splitShop = sShop;
	}

	public virtual void SetOpen(bool flag){
		isOpen = flag;
		RefreshSellers();
	}

	private float lastCheckTime;
}
