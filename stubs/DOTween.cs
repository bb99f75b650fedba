// Stand-in for the DOTween tween engine (DG.Tweening), written from the game's calls: values move linearly
// with each frame's seconds, and callbacks fire at their times.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Only Linear exists here, and every tween moves linearly, unlike DOTween, whose tweens
    /// default to OutQuad.
    /// </summary>
    public enum Ease { Linear }

    public enum RotateMode { FastBeyond360 }

    public static class DOTween
    {
        internal static List<Tween> m_Tweens = new List<Tween>();

        public static Sequence Sequence() => new Sequence();

        // A tween made during this step plays from the next one.
        internal static void Step(float seconds)
        {
            foreach (Tween t in m_Tweens.ToArray().Where(t => t.m_Playing))
            {
                t.Seek(Math.Max(t.m_Time, 0) + (t.m_Backwards ? -seconds : seconds));
                if (t.m_Backwards ? t.m_Time <= 0 : t.m_Time >= t.m_Duration)
                {
                    t.End();
                }
            }
        }
    }

    public class Tween
    {
        // m_Time is -1 until the tween first runs.
        internal float m_Duration, m_Time = -1;
        internal bool m_Playing = true, m_Backwards, m_AutoKill = true;
        internal object m_Target;
        internal Action m_OnComplete, m_OnRewind;

        internal Tween() => DOTween.m_Tweens.Add(this);

        internal void Seek(float time)
        {
            float last = m_Time;
            m_Time = Math.Clamp(time, 0, m_Duration);
            Apply(last);
        }

        internal virtual void Apply(float last) { }

        internal void End()
        {
            m_Playing = false;
            (m_Backwards ? m_OnRewind : m_OnComplete)?.Invoke();
            if (!m_Backwards && m_AutoKill)
            {
                DOTween.m_Tweens.Remove(this);
            }
        }

        public void Complete()
        {
            Seek(m_Duration);
            m_Backwards = false;
            End();
        }

        public void Restart()
        {
            m_Time = -1;
            Seek(0);
            PlayForward();
        }

        public void PlayForward()
        {
            m_Backwards = false;
            m_Playing = true;
        }

        public void PlayBackwards()
        {
            m_Backwards = true;
            m_Playing = true;
        }
    }

    public class Tweener : Tween
    {
        Func<Action<float>> m_Start;
        Action<float> m_Apply;

        // start takes the start value when the tween first runs, and gives what sets the value at each point.
        internal Tweener(object target, float duration, Func<Action<float>> start)
        {
            m_Target = target;
            m_Duration = duration;
            m_Start = start;
        }

        internal override void Apply(float last) => (m_Apply ??= m_Start())(m_Duration > 0 ? m_Time / m_Duration : 1);
    }

    // One timeline: tweens from their start times, callbacks when the time passes theirs.
    public class Sequence : Tween
    {
        List<(float At, Tween Tween)> m_Parts = new List<(float, Tween)>();
        List<(float At, Action Callback)> m_Callbacks = new List<(float, Action)>();

        public Sequence Append(Tween t) => Insert(m_Duration, t);

        public Sequence Insert(float at, Tween t)
        {
            DOTween.m_Tweens.Remove(t);
            m_Parts.Add((at, t));
            m_Duration = Math.Max(m_Duration, at + t.m_Duration);
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            m_Duration += interval;
            return this;
        }

        public Sequence AppendCallback(Action callback)
        {
            m_Callbacks.Add((m_Duration, callback));
            return this;
        }

        internal override void Apply(float last)
        {
            foreach (var p in m_Parts.Where(p => m_Time >= p.At || p.Tween.m_Time >= 0))
            {
                p.Tween.Seek(m_Time - p.At);
            }
            foreach (var c in m_Callbacks.Where(c => last < c.At && c.At <= m_Time))
            {
                c.Callback();
            }
        }
    }

    public static class TweenExtensions
    {
        public static T SetAutoKill<T>(this T t, bool autoKill) where T : Tween
        {
            t.m_AutoKill = autoKill;
            return t;
        }

        // Every tween here is linear.
        public static T SetEase<T>(this T t, Ease ease) where T : Tween => t;

        public static T OnComplete<T>(this T t, Action action) where T : Tween
        {
            t.m_OnComplete = action;
            return t;
        }

        public static T OnRewind<T>(this T t, Action action) where T : Tween
        {
            t.m_OnRewind = action;
            return t;
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            t.m_Playing = false;
            return t;
        }

        /// <summary>
        /// Returns nothing here, unlike DOTween, which returns how many tweens it completed.
        /// </summary>
        public static void DOComplete(this Component target)
        {
            foreach (Tween t in DOTween.m_Tweens.Where(t => t.m_Target == target).ToArray())
            {
                t.Complete();
            }
        }

        static float Lerp(float from, float to, float f) => from + (to - from) * f;

        static Vector3 Lerp(Vector3 from, Vector3 to, float f) => new Vector3(Lerp(from.x, to.x, f), Lerp(from.y, to.y, f), Lerp(from.z, to.z, f));

        /// <summary>
        /// The mode is ignored and local angles are tweened here, unlike DOTween, whose DORotate
        /// turns the world rotation and lets the mode pick the path.
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            return new Tweener(target, duration, () => { Vector3 from = target.localEulerAngles; return f => target.localEulerAngles = Lerp(from, endValue, f); });
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () => { Vector3 from = target.localScale; return f => target.localScale = Lerp(from, endValue, f); });
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return new Tweener(target, duration, () => { float from = target.color.a; return f => target.color = new Color { a = Lerp(from, endValue, f) }; });
        }

        public static Tweener DOText(this Text target, string endValue, float duration)
        {
            return new Tweener(target, duration, () => f => target.text = endValue.Substring(0, (int)Math.Round(endValue.Length * f)));
        }

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration)
        {
            return new Tweener(target, duration, () => { float from = target.anchoredPosition.x; return f => target.anchoredPosition = new Vector2(Lerp(from, endValue, f), target.anchoredPosition.y); });
        }
    }
}
