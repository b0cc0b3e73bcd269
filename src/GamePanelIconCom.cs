/*
 * Base for HUD icons pinned over a world point. Update repositions the icon every frame while a
 * target is set. GetPos projects a point 1.5 units above the target, or the stored targetPos, plus
 * offset, through Camera.main. It moves the origin to the screen centre and divides by scale, so
 * scale must be nonzero.
 */
using CFramework;
using UnityEngine;

public class GamePanelIconCom : MonoBehaviour {
    protected Transform target;
    private Vector3 targetPos;
    public float width;
    public float height;
    public float scale;
    public Vector3 offset;

    protected virtual void Update() {
        if (target != null)
            transform.localPosition = GetPos();
    }

    public Transform GetTarget() {
        return target;
    }

    public void SetWH(float w, float h, float s) {
        width = w;
        height = h;
        scale = s;
    }

    public void SetTarget(Transform t) {
        target = t;
    }

    public void SetPos(Vector3 p) {
        targetPos = p;
    }

    public Vector3 GetPos() {
        var uiCam = Mgr.uiMgr.GetUICam();
        Camera mainCam = Camera.main;
        if (uiCam != null && mainCam != null) {
            // For a 1920x1080 screen with the point projected to (1160,740) and scale 2, the
            // result is (200,200)/2, which gives (100,100).
            return ((Vector3) RectTransformUtility.WorldToScreenPoint(mainCam, (target == null ? targetPos : target.position) + new Vector3(0, 1.5f, 0) + offset) -
                    new Vector3(Screen.width / 2f, Screen.height / 2f, 0)) / scale;
        }
        // Returned when either camera is missing, which puts the icon at the local origin.
        return Vector3.zero;
    }
}
