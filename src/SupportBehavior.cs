using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs per-frame callbacks, delayed callbacks and the framework's coroutines. Mgr creates it and
/// keeps it across scene loads.
/// </summary>
public class SupportBehavior : MonoBehaviour {
    public static SupportBehavior inst;

    /// <summary>
    /// Run every frame over a copy, so a callback may remove itself or add others.
    /// </summary>
    public List<Action> m_onUpdate = new List<Action>();

    private class DelayedCb {
        public float time;
        public bool realTime;
        public Action cb;
    }

    private readonly List<DelayedCb> m_delayed = new List<DelayedCb>();

    private void Awake() {
        inst = this;
    }

    /// <summary>
    /// Runs cb once on the main thread after sec; calls may come from other threads. With
    /// realTime the delay counts unscaled time, so it passes while the game is paused.
    /// </summary>
    public void AddCbAfter(float sec, Action cb, bool realTime = false) {
        lock (m_delayed) {
            m_delayed.Add(new DelayedCb() { time = (realTime ? Time.realtimeSinceStartup : Time.time) + sec, realTime = realTime, cb = cb });
        }
    }

    private void Update() {
        List<DelayedCb> due = new List<DelayedCb>();
        lock (m_delayed) {
            foreach (DelayedCb d in m_delayed) {
                if ((d.realTime ? Time.realtimeSinceStartup : Time.time) >= d.time) {
                    due.Add(d);
                }
            }
            foreach (DelayedCb d in due) {
                m_delayed.Remove(d);
            }
        }
        foreach (DelayedCb d in due) {
            d.cb();
        }
        foreach (Action a in m_onUpdate.ToArray()) {
            a();
        }
    }

    private void OnDestroy() {
        if (inst == this) {
            inst = null;
        }
    }
}
