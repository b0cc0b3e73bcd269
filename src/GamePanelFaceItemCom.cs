/*
 * Icon that follows a tracked Transform and shows one of three face children chosen by eFaceType.
 * SetGo must run before StartTrack, or the SetActive calls hit null fields. The icon destroys
 * itself when its time runs out or its target is gone.
 */
using CFramework;
using UnityEngine;

public class GamePanelFaceItemCom : GamePanelIconCom {
    public GameObject fullFaceGo;
    public GameObject nogoodGo;
    public GameObject thiefGo;
    /// <summary>
    /// Default lifetime in seconds, replaced on each StartTrack.
    /// </summary>
    private float lastSecond = 3f;

    private eFaceType faceType;
    private float startTime;

    public void SetGo() {
        fullFaceGo = transform.Find("Full").gameObject;
        nogoodGo = transform.Find("NoGoods").gameObject;
        thiefGo = transform.Find("Thief").gameObject;
    }

    public void StartTrack(Transform trans, eFaceType type, float lastSec) {
        target = trans;
        faceType = type;
        fullFaceGo.SetActive(faceType == eFaceType.Full);
        nogoodGo.SetActive(faceType == eFaceType.NoGoods);
        thiefGo.SetActive(faceType == eFaceType.Thief);
        lastSecond = lastSec;
        startTime = Time.time;
        // Placed at once so the icon does not show at its old spot for a frame.
        transform.localPosition = GetPos();
    }

    protected override void Update() {
        base.Update();
        // With lastSec 2 started at Time.time 10, the icon is destroyed on the first frame after
        // 12. A missing target destroys it at once, and base.Update has already skipped
        // positioning in that case.
        if ((target.NotNull() && (Time.time - startTime) > lastSecond) || target.IsNull())
            Destroy(gameObject);
    }

    public enum eFaceType {
        Full,
        NoGoods,
        Thief
    }
}
