using System;
using System.Collections.Generic;

/// <summary>
/// The game's event bus. A Trigger calls the listeners over a copy, so a listener may remove
/// itself or add others; removing an absent listener does nothing.
/// </summary>
public class EvtDispatcher {
    public delegate void EvtCallback(params object[] args);

    private static Dictionary<Events, List<EvtCallback>> m_listeners = new Dictionary<Events, List<EvtCallback>>();

    public static void AddListener(Events evt, EvtCallback cb) {
        List<EvtCallback> list;
        if (!m_listeners.TryGetValue(evt, out list)) {
            list = new List<EvtCallback>();
            m_listeners.Add(evt, list);
        }
        list.Add(cb);
    }

    public static void RemoveListener(Events evt, EvtCallback cb) {
        List<EvtCallback> list;
        if (m_listeners.TryGetValue(evt, out list)) {
            list.Remove(cb);
        }
    }

    public static void Trigger(Events evt, params object[] args) {
        List<EvtCallback> list;
        if (m_listeners.TryGetValue(evt, out list)) {
            foreach (EvtCallback cb in list.ToArray()) {
                cb(args);
            }
        }
    }

    /// <summary>
    /// Drops every listener (a new game start).
    /// </summary>
    public static void Clear() {
        m_listeners.Clear();
    }
}
