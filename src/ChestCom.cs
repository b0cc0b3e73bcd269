/*
 * Chest that, when clicked, broadcasts its world position through EvtDispatcher and then shrinks
 * away; ShowAnimOn grows it back to 1.5x scale.
 */
using DG.Tweening;
using UnityEngine;

public class ChestCom : MonoBehaviour
{
  private void OnClick()
  {
    EvtDispatcher.Trigger(Events.OnChestClicked, this.transform.position);
    this.ShowAnimOff();
  }

  public void ShowAnimOff()
  {
    // The collider is turned off for the shrink, and neither ShowAnimOn nor SetEnable turns it
    // back on.
    this.GetComponent<Collider>().enabled = false;
    this.gameObject.transform.localScale = Vector3.one;
    this.gameObject.transform.DOScale(0.0f, 0.5f).OnComplete(() => this.gameObject.SetActive(false));
  }

  public void ShowAnimOn()
  {
    this.gameObject.transform.localScale = Vector3.zero;
    this.gameObject.transform.DOScale(1.5f, 0.5f);
  }

  public void SetEnable(bool enable) => this.gameObject.SetActive(enable);
}
