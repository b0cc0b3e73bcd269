using UnityEngine;

/// <summary>
/// The town camera and the tap: a tap on the scene sends OnClick(point) to the object hit on the
/// "Clickable" layer. Under tutorial control the player cannot move the camera, and taps pass
/// only while canClick is set.
/// </summary>
public class ScreenControlCom : MonoBehaviour {
    public Vector3 camOffset = new Vector3(-30f, 40f, -30f);
    public Vector3 camAngle = new Vector3(40f, 45f, 0f);
    public float camSize = 25f;
    public float camFov = 60f;
    public bool canClick = true;

    private bool tutorialControl;
    private float zoom = 1f;
    private float xMin = float.MinValue, xMax = float.MaxValue, zMin = float.MinValue, zMax = float.MaxValue;
    private Vector3 lastMousePos;

    public bool isOrthographic {
        get { return Camera.main.orthographic; }
        set { Camera.main.orthographic = value; }
    }

    /// <summary>
    /// true: the tutorial holds the camera and taps wait for its canClick; false: back to the
    /// player, taps allowed again.
    /// </summary>
    public void ControlCam(bool tutorial) {
        tutorialControl = tutorial;
        canClick = !tutorial;
    }

    public void Zoom(float scale) {
        zoom = scale;
        Camera.main.orthographicSize = camSize / zoom;
        Camera.main.fieldOfView = camFov / zoom;
    }

    public void SetCameraClamp(float xmin, float xmax, float zmin, float zmax) {
        xMin = xmin;
        xMax = xmax;
        zMin = zmin;
        zMax = zmax;
    }

    /// <summary>
    /// Looks at a ground point, kept inside the town's bounds.
    /// </summary>
    public void MoveCamToPos(Vector3 lookAt, bool instant) {
        lookAt.x = Mathf.Clamp(lookAt.x, xMin, xMax);
        lookAt.z = Mathf.Clamp(lookAt.z, zMin, zMax);
        Transform cam = Camera.main.transform;
        cam.position = lookAt + camOffset;
        cam.rotation = Quaternion.Euler(camAngle);
    }

    private void Update() {
        if (Input.GetMouseButtonDown(0)) {
            lastMousePos = Input.mousePosition;
            // A popup's mask covers the town, so the tap stays on the UI.
            if ((!tutorialControl || canClick) && !Mgr.uiMgr.HasMask()) {
                Tap(Input.mousePosition);
            }
        } else if (Input.GetMouseButton(0) && !tutorialControl) {
            Vector3 delta = Input.mousePosition - lastMousePos;
            lastMousePos = Input.mousePosition;
            if (delta.magnitude > 0) {
                Drag(delta);
            }
        }
    }

    private void Tap(Vector3 screenPos) {
        RaycastHit hit;
        if (Physics.Raycast(Camera.main.ScreenPointToRay(screenPos), out hit, float.PositiveInfinity, 1 << LayerMask.NameToLayer("Clickable"))) {
            hit.collider.gameObject.SendMessage("OnClick", hit.point, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Drags the town under the finger.
    /// </summary>
    private void Drag(Vector3 delta) {
        Transform cam = Camera.main.transform;
        Vector3 lookAt = cam.position - camOffset;
        Vector3 right = cam.rotation * Vector3.right;
        Vector3 forward = Vector3.Cross(right, Vector3.up);
        right.y = 0;
        MoveCamToPos(lookAt - (right.normalized * delta.x - forward.normalized * delta.y) / 100f, true);
    }
}
