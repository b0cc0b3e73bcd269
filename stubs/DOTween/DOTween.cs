// Stand-in for DOTween (DG.Tweening): tweens advance with EngineLoop's frames, interpolate
// linearly, loop (Restart, Yoyo, -1 for ever) and call onComplete at the end. Only the members the
// game calls, written from those calls.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening {
    public delegate void TweenCallback();
    public enum LoopType { Restart, Yoyo, Incremental }

    public class Tween {
        public TweenCallback onComplete;
        internal object target;
        internal float duration, elapsed;
        internal int loops = 1, loopsDone;
        internal LoopType loopType;
        internal Action<float> apply;
        internal bool killed;
        public void Kill(bool complete = false) {
            if (killed) return;
            if (complete) { apply(1f); killed = true; onComplete?.Invoke(); }
            killed = true;
        }
        internal void Tick(float dt) {
            if (killed) return;
            if (target is UnityEngine.Object o && o == null) { killed = true; return; }
            elapsed += dt;
            // Progress goes straight to the setter, so every tween here moves linearly, unlike
            // DOTween, whose default ease is OutQuad.
            float t = duration <= 0 ? 1f : Math.Min(1f, elapsed / duration);
            // LoopType.Incremental plays like Restart in this stub, while in DOTween each
            // Incremental loop carries on from where the last one ended.
            bool back = loopType == LoopType.Yoyo && loopsDone % 2 == 1;
            apply(back ? 1f - t : t);
            if (t < 1f) return;
            loopsDone++;
            if (loops < 0 || loopsDone < loops) { elapsed = 0; return; }
            killed = true;
            onComplete?.Invoke();
        }
    }

    public class Tweener : Tween { }

    internal static class TweenRunner {
        private static readonly List<Tween> s_tweens = new List<Tween>();
        private static bool s_hooked;
        internal static Tweener Add(object target, float duration, Action<float> apply) {
            if (!s_hooked) { s_hooked = true; EngineLoop.onFrame += Update; }
            var t = new Tweener { target = target, duration = duration, apply = apply };
            s_tweens.Add(t);
            return t;
        }
        private static void Update() {
            foreach (var t in s_tweens.ToArray()) t.Tick(Time.deltaTime);
            s_tweens.RemoveAll(t => t.killed);
        }
        internal static int Kill(object target, bool complete) {
            int n = 0;
            foreach (var t in s_tweens.ToArray()) if (t.target == target && !t.killed) { t.Kill(complete); n++; }
            return n;
        }
        internal static void Clear() { s_tweens.Clear(); s_hooked = false; }
    }

    public static class ShortcutExtensions {
        public static Tweener DOLocalMove(this Transform t, Vector3 to, float duration, bool snapping = false) {
            Vector3 from = t.localPosition;
            return TweenRunner.Add(t, duration, k => t.localPosition = Vector3.Lerp(from, to, k));
        }
        public static Tweener DOMove(this Transform t, Vector3 to, float duration, bool snapping = false) {
            Vector3 from = t.position;
            return TweenRunner.Add(t, duration, k => t.position = Vector3.Lerp(from, to, k));
        }
        public static Tweener DOScale(this Transform t, float to, float duration) {
            Vector3 from = t.localScale;
            return TweenRunner.Add(t, duration, k => t.localScale = Vector3.Lerp(from, Vector3.one * to, k));
        }
        /// <summary>
        /// Elasticity and snapping are ignored here and the shake is a plain decaying sine; DOTween
        /// uses elasticity to shape the punch and snapping to round the values to whole numbers.
        /// </summary>
        public static Tweener DOPunchPosition(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1, bool snapping = false) {
            Vector3 from = t.localPosition;
            return TweenRunner.Add(t, duration, k => t.localPosition = from + punch * ((float)Math.Sin(k * vibrato * Math.PI) * (1 - k)));
        }
        public static Tweener DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1) {
            Vector3 from = t.localScale;
            return TweenRunner.Add(t, duration, k => t.localScale = from + punch * ((float)Math.Sin(k * vibrato * Math.PI) * (1 - k)));
        }
        public static int DOKill(this Component target, bool complete = false) { return TweenRunner.Kill(target, complete); }
    }

    public static class DOTweenModuleUI {
        public static Tweener DOColor(this Image target, Color to, float duration) {
            Color from = target.color;
            return TweenRunner.Add(target, duration, k => target.color = Color.Lerp(from, to, k));
        }
        public static Tweener DOColor(this Text target, Color to, float duration) {
            Color from = target.color;
            return TweenRunner.Add(target, duration, k => target.color = Color.Lerp(from, to, k));
        }
        public static Tweener DOFade(this CanvasGroup target, float to, float duration) {
            float from = target.alpha;
            return TweenRunner.Add(target, duration, k => target.alpha = Mathf.Lerp(from, to, k));
        }
    }

    public static class TweenSettingsExtensions {
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween {
            t.onComplete = action;
            return t;
        }
    }
}
