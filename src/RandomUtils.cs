using System;
using System.Collections.Generic;
using UnityEngine;

public static class RandomUtils {
    /// <summary>
    /// Visits the items in a random order until the callback answers true.
    /// </summary>
    public static void RandomForeach<T>(List<T> list, Func<T, bool> cb) {
        List<T> rest = new List<T>(list);
        while (rest.Count > 0) {
            int i = UnityEngine.Random.Range(0, rest.Count);
            T item = rest[i];
            rest.RemoveAt(i);
            if (cb(item)) {
                return;
            }
        }
    }

    /// <summary>
    /// A key picked with a chance in proportion to its weight.
    /// </summary>
    public static object GetRand(Dictionary<object, float> weights) {
        float sum = 0;
        foreach (KeyValuePair<object, float> pair in weights) {
            sum += Mathf.Max(0, pair.Value);
        }
        float roll = UnityEngine.Random.Range(0f, sum);
        object last = null;
        foreach (KeyValuePair<object, float> pair in weights) {
            last = pair.Key;
            roll -= Mathf.Max(0, pair.Value);
            if (roll < 0) {
                return pair.Key;
            }
        }
        return last;
    }

    public static Vector3 GetRandomVector3InLine(Vector3 a, Vector3 b) {
        return a + (b - a) * UnityEngine.Random.Range(0f, 1f);
    }

    /// <summary>
    /// A point on the ground (x, z) within radius of center.
    /// </summary>
    public static Vector3 GetRandomVector3InCircle(Vector3 center, float radius) {
        Vector2 p = UnityEngine.Random.insideUnitCircle * radius;
        return center + new Vector3(p.x, 0, p.y);
    }
}
