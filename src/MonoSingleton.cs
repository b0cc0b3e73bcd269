using UnityEngine;

/// <summary>
/// A component made on first use, on its own object kept across scene loads.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour {
    private static T m_inst;

    public static T inst {
        get {
            if (m_inst == null) {
                m_inst = Object.FindObjectOfType<T>();
                if (m_inst == null) {
                    GameObject go = new GameObject(typeof(T).Name);
                    m_inst = go.AddComponent<T>();
                    Object.DontDestroyOnLoad(go);
                }
            }
            return m_inst;
        }
    }
}
