/*
 * Plays a list of tutorial steps in order over an overlay whose shader mask and pointing hand the
 * steps drive through this class. Init hooks OnUpdate into the shared per-frame list. ShowTutorial
 * supplies the steps and a callback, Start begins the step at index, and each frame a finished
 * step is exited and the next one started. Running out of steps or pressing skip reaches OnFinish,
 * which fires the callback, and Close unhooks both per-frame handlers.
 */
using System.Collections.Generic;
using CFramework;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Action = System.Action;

public class TutorialPanel : UIObject
{
	public TutorialPanelCom m_panel;
	/// <summary>
	/// Steps are appended here, so ShowTutorial must run before Start, and the list must hold at
	/// least one step or tutorials[index] throws.
	/// </summary>
	List<BaseTutorial> tutorials = new List<BaseTutorial>();
	int index;
	/// <summary>
	/// Pause only clears this flag: OnUpdate stops checking IsFinish, but the current step is
	/// neither exited nor advanced.
	/// </summary>
	bool isPlaying;
	BaseTutorial currentTutorial;
	Action finishCb;

	public override void Init()
	{
		base.Init();
		m_panel = m_go.GetComponent<TutorialPanelCom>();
		m_panel.SkipBtn.onClick.AddListener(OnFinish);
		if (SupportBehavior.inst != null)
			SupportBehavior.inst.m_onUpdate.Add(OnUpdate);
	}

	public void ShowTutorial(List<BaseTutorial> tutorials, Action cb)
	{
		this.tutorials.AddRange(tutorials);
		finishCb = cb;
	}

	public void SetTopLayer()
	{
		m_panel.transform.SetAsLastSibling();
		m_panel.GetComponent<Canvas>().sortingOrder = 100;
	}

	public void Start()
	{
		StartCurrent();
	}

	public void Pause()
	{
		isPlaying = false;
	}

	void StartCurrent()
	{
		isPlaying = true;
		currentTutorial = tutorials[index];
		currentTutorial.Start();
	}

	public void ShowInfoTxt(string txt)
	{
		m_panel.MaskMaterial.SetInt("_Silder", 0);
		m_panel.InfoTxt.text = txt;
		m_panel.BottomInfoContainer.SetActive(true);
	}

	public void SetMaskHoleTo(Vector3 pos, bool showHand = false)
	{
		MoveHoleTo(pos);
		m_panel.MaskMaterial.SetInt("_Silder", 2000);
		StartHoleAnim();
		m_panel.HandGo.SetActive(showHand);
	}

	public void MoveHoleTo(Vector3 pos)
	{
		m_panel.HandGo.transform.localPosition = pos;
		m_panel.MaskMaterial.SetVector("_Center", pos);
	}

	void StartHoleAnim()
	{
		if (SupportBehavior.inst != null)
			SupportBehavior.inst.m_onUpdate.Add(OnHoleAnimFrame);
	}

	public void ShowStockNotEnoughIcon(bool flag)
	{
		m_panel.StockNotEnoughIconGo.SetActive(flag);
	}

	void OnHoleAnimFrame()
	{
		// Steps the value down by 100 each frame, then unregisters itself. From the 2000 set by
		// SetMaskHoleTo, it takes 18 frames to reach 200 and one more to unregister.
		var holeValue = m_panel.MaskMaterial.GetInt("_Silder");
		if (holeValue > 200)
		{
			m_panel.MaskMaterial.SetInt("_Silder", holeValue - 100);
		}
		else
		{
			m_panel.MaskMaterial.SetInt("_Silder", 200);
			if (SupportBehavior.inst != null)
				SupportBehavior.inst.m_onUpdate.Remove(OnHoleAnimFrame);
		}
	}

	public void ShowMask(bool flag = true, bool showHand = false)
	{
		// The hand shows only when the mask is off and showHand is set. A flag of true writes 0 to
		// the shader, and false writes 6000.
		m_panel.HandGo.SetActive(!flag & showHand);
		m_panel.MaskMaterial.SetInt("_Silder", flag ? 0 : 6000);
	}

	void OnUpdate()
	{
		if (isPlaying && currentTutorial!=null && currentTutorial.IsFinish())
		{
			currentTutorial.Exit();
			index++;
			// With three steps, index goes to 1, then 2, then 3, which equals Count and ends the
			// sequence.
			if (index < tutorials.Count)
			{
				StartCurrent();
			}
			else
			{
				currentTutorial = null;
				OnFinish();
			}
		}
	}

	void OnFinish()
	{
		// The last step has already exited when it finished; a skip exits the current one.
		currentTutorial?.Exit();
		currentTutorial = null;
		finishCb?.Invoke();
	}

	public void ShowInfoContainer(bool flag = true)
	{
		m_panel.BottomInfoContainer.SetActive(flag);
	}

	public void AddTapContinueCb(UnityEngine.Events.UnityAction cb)
	{
		m_panel.TapToContinueBtn.onClick.AddListener(cb);
	}
	
	public void RemoveTapContinueCb(UnityEngine.Events.UnityAction cb)
	{
		m_panel.TapToContinueBtn.onClick.RemoveListener(cb);
	}

	public override void Close()
	{
		m_panel.SkipBtn.onClick.RemoveListener(OnFinish);
		if (SupportBehavior.inst != null)
		{
			SupportBehavior.inst.m_onUpdate.Remove(OnHoleAnimFrame);
			SupportBehavior.inst.m_onUpdate.Remove(OnUpdate);
		}

		base.Close();
	}
}
