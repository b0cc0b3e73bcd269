using UnityEngine;

public static class DeviceStatic {
    /// <summary>
    /// How far the UI must move down to clear a notched screen's top; no such screen here.
    /// </summary>
    public static Vector3 GetUGUIIOSSHapedScreenPos(GameObject go) {
        return Vector3.zero;
    }
}
