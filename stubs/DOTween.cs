// Stand-in for DOTween (DG.Tweening): only transform.DOScale, eased on the engine's frames in game time.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>A running tween of a transform's localScale (ease: out-quad, DOTween's default).</summary>
    public class Tweener
    {
        #region private parameter

        private static readonly List<Tweener> m_lstRunning = new List<Tweener>();

        private Transform m_target;
        private Vector3 m_vFrom;
        private Vector3 m_vTo;
        private float m_fDuration;
        private float m_fElapsed;

        #endregion

        #region internal function

        /// <summary>Starts a scale tween, replacing one already running on the same transform.</summary>
        internal static Tweener StartScale(Transform _target, Vector3 _to, float _duration)
        {
            m_lstRunning.RemoveAll(t => ReferenceEquals(t.m_target, _target));
            Tweener tween = new Tweener { m_target = _target, m_vFrom = _target.localScale, m_vTo = _to, m_fDuration = _duration };
            m_lstRunning.Add(tween);
            return tween;
        }

        /// <summary>Advances every tween by Time.deltaTime; finished ones and those of destroyed transforms drop out.</summary>
        internal static void StepAll()
        {
            foreach (Tweener tween in m_lstRunning.ToArray())
            {
                if (tween.m_target == null)
                {
                    m_lstRunning.Remove(tween);
                    continue;
                }
                tween.m_fElapsed += Time.deltaTime;
                float t = tween.m_fDuration <= 0f ? 1f : tween.m_fElapsed / tween.m_fDuration;
                if (t >= 1f - 1e-5f)
                {
                    tween.m_target.localScale = tween.m_vTo;
                    m_lstRunning.Remove(tween);
                    continue;
                }
                float fEase = t * (2f - t);
                tween.m_target.localScale = Vector3.Lerp(tween.m_vFrom, tween.m_vTo, fEase);
            }
        }

        internal static void ResetAll() => m_lstRunning.Clear();

        #endregion
    }

    /// <summary>The DOTween shortcut methods the game uses.</summary>
    public static class ShortcutExtensions
    {
        /// <summary>Eases localScale to Vector3.one * _endValue over _duration seconds.</summary>
        public static Tweener DOScale(this Transform _target, float _endValue, float _duration)
        {
            return Tweener.StartScale(_target, Vector3.one * _endValue, _duration);
        }
    }
}
