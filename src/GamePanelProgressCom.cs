/*
 * Progress icon over a target whose fill rises from 0 to 1 over a set duration after an optional
 * delay. The icon destroys itself once full. Start caches the fill image, which only Update reads.
 */
using UnityEngine;
using UnityEngine.UI;
using Random = System.Random;

public class GamePanelProgressCom : GamePanelIconCom {
    private GameObject frontGo;
    private Image frontImg;
    private float duration;
    private float cd;
    private float startTime;

    private void Start() {
        frontGo = transform.Find("FrontImg").gameObject;
        frontImg = frontGo.GetComponent<Image>();
    }

    public void StartCount(Transform t, Vector3 o, float c, float d) {
        cd = c;
        offset = o;
        duration = d;
        target = t;
        // Pushing the start forward by cd keeps the fill at 0 during the delay. With c=1 and d=4
        // at time 10, the bar is empty until 11, half full at 13 and full at 15.
        startTime = Time.time + cd;
        transform.localPosition = GetPos();
    }

    protected override void Update() {
        base.Update();
        frontImg.fillAmount = Mathf.Clamp((Time.time - startTime) / duration, 0, 1);
        if (frontImg.fillAmount >= 1)
            Destroy(gameObject);
    }
}
