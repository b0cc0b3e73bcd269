using System;
using UnityEngine;

public static class UnityExtension {
    /// <summary>
    /// The distance on the ground, height left out.
    /// </summary>
    public static float DistanceXZ(this Vector3 a, Vector3 b) {
        return new Vector2(a.x - b.x, a.z - b.z).magnitude;
    }

    public static float DistanceXZ(this Transform t, Vector3 b) {
        return t.position.DistanceXZ(b);
    }

    /// <summary>
    /// Turns to face the point, staying upright.
    /// </summary>
    public static void LookAtXZ(this Transform t, Vector3 target) {
        Vector3 dir = target - t.position;
        dir.y = 0;
        if (dir.magnitude > 0.0001f) {
            t.rotation = Quaternion.LookRotation(dir);
        }
    }

    /// <summary>
    /// Calls cb on the object and on every object below it.
    /// </summary>
    public static void IterateGameObject(GameObject go, Action<GameObject> cb) {
        cb(go);
        foreach (Transform child in go.transform) {
            IterateGameObject(child.gameObject, cb);
        }
    }

    public static bool IsNull(this UnityEngine.Object o) {
        return o == null;
    }

    public static bool NotNull(this UnityEngine.Object o) {
        return o != null;
    }
}
