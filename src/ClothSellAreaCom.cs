/*
 * Clothing checkout area. Joining shoppers walk near a wait position and move to the arrived list
 * once within 1 unit of one. After browsing for shoppingSec, each takes a free open spot in a
 * random seller's line. queue maps each seller spot to its line and is built once by InitQueue.
 * ServeNext shifts a line forward into its seller, and the inherited ServeNextBuyer serves.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A shopper paired with the seconds accumulated while browsing.
/// </summary>
public class ShoppingPerson {
	public BasePersonCom person;
	public float sec;
	public ShoppingPerson(BasePersonCom p, float s){
		person = p;
		sec = s;
	}
}

public class ClothSellAreaCom : BaseSellAreaCom {
	[SerializeField] private List<BasePersonCom> comingShoppingQueue = new List<BasePersonCom>();
	private List<ShoppingPerson> arrivedShoppingQueue = new List<ShoppingPerson>();
	[SerializeField] protected List<ClothQueueNSell> sellQueues = new List<ClothQueueNSell>();
	protected Dictionary<BaseSellPos, List<BaseQueuePos>> queue = new Dictionary<BaseSellPos, List<BaseQueuePos>>();
	[SerializeField] private float shoppingSec = 2.0f;

	private void Start () {
		
	}
	
	public override void Update () {
		RefreshComingShoppingQueue();
		RefreshArrivedShoppingQueue();
		base.Update();
	}

	public override void InitSellArea(int sid, int num, int qnum, float sec1, float sec2) {
		base.InitSellArea(sid, num, qnum, sec1, sec2);
		InitQueue();
	}

	/// <summary>
	/// Splits n across open sellers in dictionary order. With sellerNum 1 the first seller gets all
	/// of n; otherwise the first gets n/2, the next gets the rest, and any later open seller reuses
	/// the last share. For n 5 and two sellers that is 2 and 3, and spots whose index is below the
	/// share open.
	/// </summary>
	public override void SetMaxQueueNum(int n) { 
		queueNum = n;
		List<int> qNum = new List<int>() { 0 };
		if(sellerNum == 1) {
			qNum[0] = n;
		} else {
			qNum[0] = n / 2;
			qNum.Add(n - qNum[0]);
		}
		int qIndex = 0;
		foreach (var sellPos in queue) {
			if(sellPos.Key.IsOpen()) {
				List<BaseQueuePos> posList = sellPos.Value;
				if(qNum.Count <= qIndex) {
					qIndex = qNum.Count - 1;
				}
				for (int i = 0; i < posList.Count; i++) {
					posList[i].SetOpen(i < qNum[qIndex]);
				}
				qIndex++;
			}
		}
	}

	/// <summary>
	/// Fires OnQueueNumChange with a fresh count whenever a line occupant is seen to arrive.
	/// </summary>
	protected override void CheckQueue() {
		foreach (var sellPos in queue) {
			for (int i = 0; i < sellPos.Value.Count; i++) {
				if (!sellPos.Value[i].HasArrive()) {
					sellPos.Value[i].CheckArrive();
					if(sellPos.Value[i].HasArrive()){
						EvtDispatcher.Trigger(Events.OnQueueNumChange, shopId, GetCurrentQueueNum());
					}
				}
			}
		}
	}

	/// <summary>
	/// Counts only occupied, open, arrived line spots, not people at seller spots or still walking.
	/// </summary>
	public override int GetCurrentQueueNum() {
		int num = 0;
		foreach (var sp in queue){
			var posList = sp.Value;
			for (int i = 0; i < posList.Count; i++) {
				if(!posList[i].IsEmpty() && posList[i].IsOpen() && posList[i].HasArrive()) {
					num++;
				}
			}
		}
		return num;
	}

	/// <summary>
	/// Runs once; each seller spot opens when its index is below sellerNum, and its line is keyed
	/// by that BaseSellPos.
	/// </summary>
	private void InitQueue() {
		if(!hasInited){
			hasInited = true;
			queue.Clear();
			sellers.Clear();
			for (int i = 0; i < sellQueues.Count; i++) {
				var sellQueue = sellQueues[i];
				var sellPos = new BaseSellPos(sellQueue.sellPos, sellQueue.sellerTrans.gameObject, i < sellerNum);
				sellers.Add(sellPos);
				List<BaseQueuePos> pList = new List<BaseQueuePos>();
				for (int j = 0; j < sellQueue.queuePos.Count; j++) {
					pList.Add(new BaseQueuePos(sellQueue.queuePos[j]));
				}
				queue.Add(sellPos, pList);
			}
			RefreshSellers();
		}
	}

	/// <summary>
	/// The target gets up to 0.5 units of random jitter on the ground plane.
	/// </summary>
	public override void Join(BasePersonCom p) {
		if(IsFull()) {
			return;
		}
		comingShoppingQueue.Add(p);
		Vector2 ran = Random.insideUnitCircle * 0.5f;
		if(!p.MoveTo(GetRandomWaitPos() + new Vector3(ran.x, 0, ran.y))){
			Debug.LogError("Dont has Path!!" + shopId);
			p.GoShopping();
		}
	}

	private float lastRefreshComingShoppingQueueTime;

	public void RefreshComingShoppingQueue(){
		// At most one shopper moves per 0.5 s pass, because the loop returns right after one
		// removal. The event reports the arrived list's count.
		if(Time.time - lastRefreshComingShoppingQueueTime >= 0.5f) { //不是每一次update都刷新
			lastRefreshComingShoppingQueueTime = Time.time;
			for (int i = 0; i < comingShoppingQueue.Count; i++) {
				for (int j = 0; j < waitPos.Count; j++) {
					if(UnityExtension.DistanceXZ(comingShoppingQueue[i].transform.position, waitPos[j].position) < 1.0f) {
						var p = comingShoppingQueue[i];
						comingShoppingQueue.Remove(p);
						arrivedShoppingQueue.Add(new ShoppingPerson(p, 0));
						EvtDispatcher.Trigger(Events.OnQueueNumChange, shopId, arrivedShoppingQueue.Count);
						return;
					}
				}
			}
		}
	}

	/// <summary>
	/// Sellers are tried in random order, skipping full lines. In an open seller, the first shopper
	/// past shoppingSec who finds an empty open spot is removed, which ends the walk; placement
	/// follows afterwards.
	/// </summary>
	public void RefreshArrivedShoppingQueue() {
		BasePersonCom person = null;
		BaseQueuePos targetPos = null;
		//到达等待队列的人如果等了shopping的时间，并且workPos有空余的，那么就排上去
		RandomUtils.RandomForeach<BaseSellPos>(new List<BaseSellPos>(queue.Keys), (sellPos)=>{
			if(IsQueueFull(sellPos)){
				return false;
			}
			if(sellPos.IsOpen() && arrivedShoppingQueue.Count > 0) {
				for (int i = 0; i < arrivedShoppingQueue.Count; i++) {
					arrivedShoppingQueue[i].sec += Time.deltaTime;
					if(arrivedShoppingQueue[i].sec > shoppingSec) {
						person = arrivedShoppingQueue[i].person;
						for (int j = 0; j < queue[sellPos].Count; j++) {
							if(queue[sellPos][j].IsEmpty() && queue[sellPos][j].IsOpen()){
								targetPos = queue[sellPos][j];
								arrivedShoppingQueue.RemoveAt(i);
								return true;
							}
						}
					}
				}
			}
			return false;
		});
		if(targetPos != null && person != null) {
			targetPos.AddPerson(person);
		}
	}

	/// <summary>
	/// The head occupant moves into the seller, then each later occupant steps forward one spot: a
	/// line A, B, C becomes seller A and line B, C, empty.
	/// </summary>
	protected override void ServeNext(BaseSellPos pos) {
		List<BaseQueuePos> q = new List<BaseQueuePos>();
		if(queue.TryGetValue(pos, out q)){
			if(!q[0].IsEmpty()){
				pos.AddPerson(q[0].MoveOutQueue());
			}
			for (int i = 0; i < q.Count; i++) {
				if(i + 1 <= q.Count - 1 && !q[i+1].IsEmpty()){
					q[i].AddPerson(q[i+1].MoveOutQueue());
				}
			}
		}
	}

	public override bool IsEmpty() {
		foreach (var k in queue){
			if(!k.Key.IsEmpty()){
				return false;
			}
			var posList = k.Value;
			for (int j = 0; j < posList.Count; j++) {
				if(!posList[j].IsEmpty()){
					return false;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Full when no spot in that seller's line is both empty and open.
	/// </summary>
	private bool IsQueueFull(BaseSellPos pos) {
		List<BaseQueuePos> posList = queue[pos];
		for (int j = 0; j < posList.Count; j++) {
			if(posList[j].IsEmpty() && posList[j].IsOpen()){
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Line spots first copy their seller's open state, then SetMaxQueueNum closes those past the
	/// seller's share; reversing the order would leave them open.
	/// </summary>
	protected override void RefreshSellers() {
		base.RefreshSellers();
		for (int i = 0; i < sellQueues.Count; i++) {
			sellQueues[i].sellerTrans.gameObject.SetActive(isOpen && i < sellerNum);
		}
		for (int i = 0; i < sellers.Count; i++) {
			queue[sellers[i]].ForEach(q => q.SetOpen(sellers[i].IsOpen()));
		}
		SetMaxQueueNum(queueNum);
	}

	/// <summary>
	/// Full when more than twice queueNum shoppers are still walking in (9 with queueNum 4), or
	/// when no line spot is both empty and open.
	/// </summary>
	public override bool IsFull() {
		if(comingShoppingQueue.Count > 2 * queueNum) {
			return true;
		}
		foreach (var k in queue) {
			for (int i = 0; i < k.Value.Count; i++) {
				if(k.Value[i].IsEmpty() && k.Value[i].IsOpen()){
					return false;
				}
			}
		}
		return true;
	}
}
