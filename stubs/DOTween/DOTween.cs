// Stand-in for DOTween (DG.Tweening): tweens really move their target's value over the frames with
// their ease, loops and callbacks; sequences place tweens on one timeline. A new tween plays at
// once unless paused, and is killed when it completes unless SetAutoKill(false).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UnityEngine
{
    /// <summary>
    /// In DOTween, LoopType belongs to DG.Tweening and also has an Incremental value; this stub
    /// places it in UnityEngine with only Restart and Yoyo.
    /// </summary>
    public enum LoopType { Restart, Yoyo }
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// DOTween's Ease and RotateMode enums have many more members than these, and DORotate in this
    /// stub ignores its mode argument.
    /// </summary>
    public enum Ease { OutQuad, Linear, OutBack }

    public enum RotateMode { FastBeyond360 }

    public abstract class Tween
    {
        internal float m_Duration;
        internal int m_Loops = 1;
        internal LoopType m_LoopType;
        internal Ease m_Ease;
        internal bool m_AutoKill = true, m_Independent, m_Playing = true, m_Backwards, m_Started, m_Killed, m_Nested;
        internal double m_Time;
        internal TweenCallback m_OnPlay, m_OnPause, m_OnRewind, m_OnComplete, m_OnStepComplete;

        protected Tween() { DOTween.s_Tweens.Add(this); }

        internal double Total { get { return m_Loops < 0 ? double.PositiveInfinity : (double)m_Duration * m_Loops; } }

        internal abstract void Startup();
        internal abstract void Apply(float fraction);

        internal void StartupOnce()
        {
            if (m_Started) return;
            m_Started = true;
            Startup();
        }

        /// <summary>Moves to a time on the whole timeline (all loops) and sets the value there.</summary>
        internal void Goto(double time, bool callbacks)
        {
            StartupOnce();
            time = Math.Max(0, Math.Min(time, Total));
            int stepsBefore = Steps(m_Time), steps = Steps(time);
            m_Time = time;
            int loop = Math.Min(steps, m_Loops < 0 ? int.MaxValue : m_Loops - 1);
            double local = m_Duration > 0 ? time - (double)loop * m_Duration : 1;
            if (m_LoopType == LoopType.Yoyo && loop % 2 == 1) local = m_Duration - local;
            Apply(Eased(m_Duration > 0 ? (float)(local / m_Duration) : 1f));
            if (!callbacks) return;
            for (int i = stepsBefore; i < steps; i++) m_OnStepComplete?.Invoke();
            if (!m_Backwards && time >= Total)
            {
                m_Playing = false;
                if (!m_AutoKill) m_OnPause?.Invoke();
                m_OnComplete?.Invoke();
                if (m_AutoKill) this.Kill();
            }
            else if (m_Backwards && time <= 0)
            {
                m_Playing = false;
                m_OnRewind?.Invoke();
            }
        }

        private int Steps(double time) { return m_Duration > 0 ? (int)Math.Floor(time / m_Duration + 1e-6) : (time > 0 ? 1 : 0); }

        private float Eased(float t)
        {
            switch (m_Ease)
            {
                case Ease.Linear: return t;
                case Ease.OutBack: t -= 1; return t * t * (2.70158f * t + 1.70158f) + 1;
                default: return -t * (t - 2);
            }
        }

        internal void Play()
        {
            if (m_Playing) return;
            m_Playing = true;
            m_OnPlay?.Invoke();
        }
    }

    public sealed class Tweener : Tween
    {
        private readonly Action m_Capture;
        private readonly Action<float> m_Set;

        internal Tweener(float duration, Action capture, Action<float> set)
        {
            m_Duration = duration;
            m_Capture = capture;
            m_Set = set;
        }

        internal override void Startup() { m_Capture(); }
        internal override void Apply(float fraction) { m_Set(fraction); }
    }

    public sealed class Sequence : Tween
    {
        private readonly List<KeyValuePair<float, Tween>> m_Children = new List<KeyValuePair<float, Tween>>();

        public Sequence Append(Tween t) { return Insert(m_Duration, t); }

        public Sequence Insert(float atPosition, Tween t)
        {
            t.m_Nested = true;
            DOTween.s_Tweens.Remove(t);
            m_Children.Add(new KeyValuePair<float, Tween>(atPosition, t));
            m_Duration = Math.Max(m_Duration, atPosition + (float)t.Total);
            return this;
        }

        internal override void Startup() { foreach (var child in m_Children) child.Value.StartupOnce(); }

        /// <summary>
        /// Children are moved with callbacks turned off, so a nested tween's OnComplete,
        /// OnStepComplete and other callbacks never fire here, whereas DOTween calls them as the
        /// sequence passes.
        /// </summary>
        internal override void Apply(float fraction)
        {
            foreach (var child in m_Children) child.Value.Goto(fraction * m_Duration - child.Key, false);
        }
    }

    public static class DOTween
    {
        internal static List<Tween> s_Tweens = new List<Tween>();

        public static Sequence Sequence() { return new Sequence { m_Ease = Ease.Linear }; }

        /// <summary>Each frame: every playing tween moves on by the frame's scaled, or under SetUpdate(true) unscaled, time.</summary>
        internal static void Update()
        {
            foreach (var t in s_Tweens.ToArray())
            {
                if (!t.m_Playing || t.m_Killed) continue;
                if (!t.m_Started) t.m_OnPlay?.Invoke();
                double step = t.m_Independent ? Time.unscaledDeltaTime : Time.deltaTime;
                Host.Safely(() => t.Goto(t.m_Backwards ? t.m_Time - step : t.m_Time + step, true));
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.m_Ease = ease; return t; }
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween { t.m_AutoKill = autoKillOnCompletion; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.m_Loops = loops; t.m_LoopType = loopType; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.m_Independent = isIndependentUpdate; return t; }
        public static T OnPlay<T>(this T t, TweenCallback action) where T : Tween { t.m_OnPlay = action; return t; }
        public static T OnPause<T>(this T t, TweenCallback action) where T : Tween { t.m_OnPause = action; return t; }
        public static T OnRewind<T>(this T t, TweenCallback action) where T : Tween { t.m_OnRewind = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.m_OnComplete = action; return t; }
        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween { t.m_OnStepComplete = action; return t; }
    }

    public static class TweenExtensions
    {
        public static T Pause<T>(this T t) where T : Tween
        {
            if (t.m_Playing && !t.m_Killed)
            {
                t.m_Playing = false;
                t.m_OnPause?.Invoke();
            }
            return t;
        }

        /// <summary>
        /// includeDelay is ignored because this stub has no delays; in DOTween, passing false skips
        /// the tween's delay on restart.
        /// </summary>
        public static void Restart(this Tween t, bool includeDelay = true)
        {
            if (t.m_Killed) return;
            t.m_Backwards = false;
            t.Goto(0, false);
            t.Play();
        }

        public static void Rewind(this Tween t, bool includeDelay = true)
        {
            if (t.m_Killed) return;
            bool wasPlaying = t.m_Playing, rewinds = t.m_Time > 0 || !t.m_Started;
            t.m_Playing = false;
            if (wasPlaying) t.m_OnPause?.Invoke();
            if (!rewinds) return;
            t.Goto(0, false);
            t.m_OnRewind?.Invoke();
        }

        public static void Complete(this Tween t)
        {
            if (t.m_Killed || t.m_Loops < 0) return;
            t.m_Backwards = false;
            if (t.m_Time < t.Total || !t.m_Started) t.Goto(t.Total, true);
        }

        /// <summary>
        /// This takes no complete argument and has no OnKill callback. DOTween's Kill(bool complete
        /// = false) can first complete the tween, while this one only stops it.
        /// </summary>
        public static void Kill(this Tween t)
        {
            t.m_Killed = true;
            DOTween.s_Tweens.Remove(t);
        }

        public static void PlayForward(this Tween t)
        {
            if (t.m_Killed) return;
            t.m_Backwards = false;
            if (t.m_Time < t.Total) t.Play();
        }

        public static void PlayBackwards(this Tween t)
        {
            if (t.m_Killed) return;
            t.m_Backwards = true;
            if (t.m_Time > 0) t.Play();
        }
    }

    /// <summary>The shortcuts that start a tween on a transform's or a graphic's value, from its value when the tween starts.</summary>
    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = default(Vector3);
            return new Tweener(duration, () => from = target.localScale, f => target.localScale = from + (endValue - from) * f);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = default(Vector3);
            return new Tweener(duration, () => from = target.position, f => target.position = from + (endValue - from) * f);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            float from = 0;
            return new Tweener(duration, () => from = target.localPosition.y, f =>
            {
                var p = target.localPosition;
                target.localPosition = new Vector3(p.x, from + (endValue - from) * f, p.z);
            });
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            Vector3 from = default(Vector3);
            return new Tweener(duration, () => from = target.eulerAngles, f => target.eulerAngles = from + (endValue - from) * f);
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            Vector3 from = default(Vector3);
            return new Tweener(duration, () => from = target.anchoredPosition, f => target.anchoredPosition = from + ((Vector3)endValue - from) * f);
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
        {
            float from = 0;
            return new Tweener(duration, () => from = target.anchoredPosition.y, f => target.anchoredPosition = new Vector2(target.anchoredPosition.x, from + (endValue - from) * f));
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            float from = 0;
            return new Tweener(duration, () => from = target.color.a, f =>
            {
                var c = target.color;
                target.color = new Color(c.r, c.g, c.b, from + (endValue - from) * f);
            });
        }
    }
}
