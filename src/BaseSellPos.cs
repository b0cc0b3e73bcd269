/*
 * One checkout spot built on a queue position: it times service from StartServe and shows its
 * seller object only while open.
 */
using UnityEngine;

public class BaseSellPos : BaseQueuePos {
	protected bool isServing = false;
	//计时开始时间
	protected float startServeTime = 0;
	protected float serveSec;

	protected GameObject go;

	public BaseSellPos(Transform t, GameObject g, bool open) : base(t){
		go = g;
		SetOpen(open);
	}

	public void StartServe(){
		startServeTime = Time.time;
		isServing = true;
	}

	public float GetServeDuration(){
		return Time.time - startServeTime;
	}

	public bool IsServing(){
		return isServing;
	}

	public override void SetOpen(bool open){
		base.SetOpen(open);
		go.SetActive(isOpen);
	}

	/// <summary>
	/// Serving is reset only when someone occupied the spot.
	/// </summary>
	public override BasePersonCom MoveOutQueue() {
		if(person != null){
			isServing = false;
		}
		return base.MoveOutQueue();
	}

	public void SetServeSec(float sec){
		serveSec = sec;
	}

	public float GetServeSec(){
		// The global quickSell flag overrides every spot's time with 0.5 s.
		return GameStatic.quickSell ? 0.5f : serveSec;
	}
	
}
