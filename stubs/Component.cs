// Stand-in for Unity's Component, Behaviour and MonoBehaviour (UnityEngine), with coroutines
// (Coroutine, WaitForSeconds).
using System.Collections;

namespace UnityEngine
{
    /// <summary>A part attached to a GameObject.</summary>
    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject => m_gameObject;

        public Transform transform => m_gameObject.transform;

        /// <summary>A component shares its GameObject's name.</summary>
        public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }

        public T GetComponent<T>() => m_gameObject.GetComponent<T>();
    }

    /// <summary>A component that can be switched on and off.</summary>
    public class Behaviour : Component
    {
        private bool m_bEnabled = true;

        public bool enabled
        {
            get { return m_bEnabled; }
            set
            {
                if (m_bEnabled == value) { return; }
                m_bEnabled = value;
                if (this is MonoBehaviour mb && m_gameObject.m_funcFactory == null) { Engine.SyncBehaviour(mb); }
            }
        }
    }

    /// <summary>
    /// Base of the game's scripts. Awake, OnEnable, OnDisable, Start, Update and the messages are
    /// found by name (public or private) and called by the engine.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        #region lifecycle state

        internal bool m_bAwoken;
        /// <summary>OnEnable has run and OnDisable has not since: the script receives Update.</summary>
        internal bool m_bLive;
        internal bool m_bStarted;

        #endregion

        /// <summary>
        /// Runs the routine now up to its first yield, then once a frame after the Updates:
        /// `yield return null` (or any value) waits a frame, WaitForSeconds waits that much game time.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator _routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive");
                return null;
            }
            return Engine.StartCoroutine(this, _routine);
        }
    }

    /// <summary>A running coroutine.</summary>
    public sealed class Coroutine
    {
        internal MonoBehaviour m_owner;
        internal IEnumerator m_routine;
        /// <summary>Game time before which it does not resume.</summary>
        internal double m_dWakeTime;
        /// <summary>The frame it was started in (it does not step again in that frame), or -1.</summary>
        internal int m_iStartFrame;
        internal bool m_bDone;
    }

    /// <summary>Suspends a coroutine for the given seconds of game time.</summary>
    public sealed class WaitForSeconds
    {
        internal readonly float m_fSeconds;

        public WaitForSeconds(float _seconds) => m_fSeconds = _seconds;
    }
}
