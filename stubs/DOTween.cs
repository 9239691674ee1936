// Stand-in for DOTween: tweens of scale, local position and alpha, stepped by Engine.Tick.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        OutBack
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public delegate void TweenCallback();

    public class Tweener
    {
        internal readonly Component m_Target;
        private readonly float m_Duration;
        private readonly Action<float> m_Apply;
        private float m_Elapsed;
        /// <summary>
        /// A tween without SetEase runs linearly in this stub. DOTween's default ease is OutQuad.
        /// </summary>
        private Ease m_Ease;
        private int m_Loops = 1;
        private LoopType m_LoopType;
        private TweenCallback m_OnComplete;

        internal Tweener(Component target, float duration, Action<float> apply)
        {
            m_Target = target;
            m_Duration = duration;
            m_Apply = apply;
        }

        public Tweener SetEase(Ease ease)
        {
            m_Ease = ease;
            return this;
        }

        public Tweener OnComplete(TweenCallback action)
        {
            m_OnComplete = action;
            return this;
        }

        public Tweener SetLoops(int loops, LoopType loopType)
        {
            m_Loops = loops;
            m_LoopType = loopType;
            return this;
        }

        internal bool Step(float seconds)
        {
            m_Elapsed += seconds;
            int loop = (int)(m_Elapsed / m_Duration);
            bool done = m_Loops >= 0 && loop >= m_Loops;
            // The last step forces t to 1. A Yoyo tween with an even loop count therefore ends at
            // the end value here, while DOTween ends it back at the start value.
            float t = done ? 1 : m_Elapsed % m_Duration / m_Duration;
            if (!done && m_LoopType == LoopType.Yoyo && loop % 2 == 1)
            {
                t = 1 - t;
            }
            if (m_Ease == Ease.OutBack)
            {
                t -= 1;
                t = t * t * (2.70158f * t + 1.70158f) + 1;
            }
            m_Apply(t);
            if (done)
            {
                m_OnComplete?.Invoke();
            }
            return done;
        }
    }

    public static class ShortcutExtensions
    {
        private static readonly List<Tweener> s_Tweens = new List<Tweener>();

        static ShortcutExtensions()
        {
            Engine.Frame += seconds =>
            {
                foreach (var tween in s_Tweens.ToArray())
                {
                    if (s_Tweens.Contains(tween) && tween.Step(seconds))
                    {
                        s_Tweens.Remove(tween);
                    }
                }
            };
        }

        public static void DOKill(this Component target) => s_Tweens.RemoveAll(p => p.m_Target == target);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            var start = target.localScale;
            return Add(new Tweener(target, duration, t => target.localScale = Vector3.LerpUnclamped(start, endValue, t)));
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            var start = target.localPosition;
            return Add(new Tweener(target, duration, t => target.localPosition = Vector3.LerpUnclamped(start, endValue, t)));
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            float start = target.color.a;
            return Add(new Tweener(target, duration, t => target.color.a = start + (endValue - start) * t));
        }

        private static Tweener Add(Tweener tween)
        {
            s_Tweens.Add(tween);
            return tween;
        }
    }
}
