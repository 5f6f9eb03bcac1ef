// Stand-in for Unity's player loop and scene bookkeeping (UnityEngine internals): the list of live
// objects, the script lifecycle called by name, coroutines, deferred Destroy, trigger checks, scene
// loads and the order of one frame. Reached through EngineHost and the public engine types.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using DG.Tweening;

namespace UnityEngine
{
    /// <summary>The engine's state and the frame loop.</summary>
    internal static class Engine
    {
        #region private parameter

        /// <summary>Every GameObject of the scene (and DontDestroyOnLoad ones), in creation order.</summary>
        internal static readonly List<GameObject> m_lstObjects = new List<GameObject>();

        /// <summary>While above 0 a scene or prefab is being built and the lifecycle waits.</summary>
        private static int m_iBuildDepth;
        private static readonly List<GameObject> m_lstPending = new List<GameObject>();

        private static readonly List<Coroutine> m_lstCoroutines = new List<Coroutine>();
        private static readonly List<KeyValuePair<GameObject, double>> m_lstDestroys = new List<KeyValuePair<GameObject, double>>();
        /// <summary>Pairs of collider ids overlapping at the last check.</summary>
        private static HashSet<long> m_setPairs = new HashSet<long>();

        internal static readonly Dictionary<string, Action> m_dicScenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Func<GameObject>> m_dicPrefabs = new Dictionary<string, Func<GameObject>>();
        private static readonly Dictionary<string, GameObject> m_dicPrefabHandles = new Dictionary<string, GameObject>();

        private static string m_strPendingScene;
        private static readonly List<AsyncOperation> m_lstSceneOps = new List<AsyncOperation>();

        private static readonly Dictionary<(Type, string, int), MethodInfo> m_dicMethods = new Dictionary<(Type, string, int), MethodInfo>();

        internal static int m_iFrame;
        internal static bool m_bInFrame;
        internal static bool m_bIsQuit;

        /// <summary>Tiny tolerance for comparing accumulated game time.</summary>
        internal const double TIME_EPSILON = 1e-6;

        #endregion

        #region objects and lifecycle

        internal static void Register(GameObject _go)
        {
            m_lstObjects.Add(_go);
            if (m_iBuildDepth > 0) { m_lstPending.Add(_go); }
        }

        internal static void BeginBuild() => m_iBuildDepth++;

        /// <summary>Ends a build; the outermost one runs Awake/OnEnable for what was built, in creation order.</summary>
        internal static void EndBuild()
        {
            m_iBuildDepth--;
            if (m_iBuildDepth > 0) { return; }
            List<GameObject> lst = new List<GameObject>(m_lstPending);
            m_lstPending.Clear();
            foreach (GameObject go in lst) { SyncTree(go); }
        }

        /// <summary>Brings the scripts of the object and its descendants in line with their active state.</summary>
        internal static void SyncTree(GameObject _go)
        {
            if (m_iBuildDepth > 0)
            {
                m_lstPending.Add(_go);
                return;
            }
            foreach (Component comp in _go.m_lstComponents.ToArray())
            {
                if (comp is MonoBehaviour mb) { SyncBehaviour(mb); }
            }
            foreach (Transform child in _go.transform.m_lstChildren.ToArray()) { SyncTree(child.m_gameObject); }
        }

        /// <summary>
        /// Awake the first time the object is active; OnEnable/OnDisable when "enabled on an active
        /// object" changes; coroutines stop when the object goes inactive.
        /// </summary>
        internal static void SyncBehaviour(MonoBehaviour _mb)
        {
            if (_mb.m_bDestroyed) { return; }
            if (m_iBuildDepth > 0)
            {
                m_lstPending.Add(_mb.gameObject);
                return;
            }
            if (!_mb.gameObject.activeInHierarchy)
            {
                Retire(_mb);
                return;
            }
            if (!_mb.m_bAwoken)
            {
                _mb.m_bAwoken = true;
                Send(_mb, "Awake");
            }
            SetLive(_mb, _mb.enabled && _mb.gameObject.activeInHierarchy && !_mb.m_bDestroyed);
        }

        /// <summary>Stops the script's coroutines and gives it OnDisable if it was enabled.</summary>
        private static void Retire(MonoBehaviour _mb)
        {
            StopCoroutines(_mb);
            SetLive(_mb, false);
        }

        private static void SetLive(MonoBehaviour _mb, bool _bLive)
        {
            if (_mb.m_bLive != _bLive)
            {
                _mb.m_bLive = _bLive;
                Send(_mb, _bLive ? "OnEnable" : "OnDisable");
            }
        }

        #endregion

        #region messages

        /// <summary>The instance method of that name and parameter count, public or private, most derived first.</summary>
        private static MethodInfo FindMethod(Type _type, string _name, int _argCount)
        {
            var key = (_type, _name, _argCount);
            if (m_dicMethods.TryGetValue(key, out MethodInfo mi)) { return mi; }
            for (Type t = _type; t != null && mi == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == _name && m.GetParameters().Length == _argCount)
                    {
                        mi = m;
                        break;
                    }
                }
            }
            m_dicMethods[key] = mi;
            return mi;
        }

        /// <summary>Calls the named method if the script declares it. An exception is logged and the frame goes on, as in Unity.</summary>
        internal static void Send(MonoBehaviour _mb, string _name, params object[] _args)
        {
            MethodInfo mi = FindMethod(_mb.GetType(), _name, _args.Length);
            if (mi == null) { return; }
            try
            {
                mi.Invoke(_mb, _args);
            }
            catch (Exception ex)
            {
                Exception inner = ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex;
                Debug.LogError("Exception in " + _mb.GetType().Name + "." + _name + ": " + inner);
            }
        }

        internal static void SendToObject(GameObject _go, string _name, params object[] _args)
        {
            foreach (Component comp in _go.m_lstComponents.ToArray())
            {
                if (comp is MonoBehaviour mb && !mb.m_bDestroyed) { Send(mb, _name, _args); }
            }
        }

        /// <summary>Sends the message to every script of every active object.</summary>
        internal static void Broadcast(string _name, params object[] _args)
        {
            foreach (GameObject go in m_lstObjects.ToArray())
            {
                if (go.activeInHierarchy) { SendToObject(go, _name, _args); }
            }
        }

        #endregion

        #region coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour _owner, IEnumerator _routine)
        {
            Coroutine co = new Coroutine { m_owner = _owner, m_routine = _routine, m_iStartFrame = m_bInFrame ? m_iFrame : -1 };
            m_lstCoroutines.Add(co);
            Advance(co);
            if (co.m_bDone) { m_lstCoroutines.Remove(co); }
            return co;
        }

        /// <summary>Runs the routine to its next yield and notes when it wants to resume.</summary>
        private static void Advance(Coroutine _co)
        {
            try
            {
                if (!_co.m_routine.MoveNext())
                {
                    _co.m_bDone = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                _co.m_bDone = true;
                Debug.LogError("Exception in coroutine of " + _co.m_owner.GetType().Name + ": " + ex);
                return;
            }
            WaitForSeconds wait = _co.m_routine.Current as WaitForSeconds;
            _co.m_dWakeTime = wait != null ? Time.m_dTime + wait.m_fSeconds : 0.0;
        }

        private static void StepCoroutines()
        {
            foreach (Coroutine co in m_lstCoroutines.ToArray())
            {
                if (co.m_bDone || co.m_iStartFrame == m_iFrame || Time.m_dTime + TIME_EPSILON < co.m_dWakeTime) { continue; }
                Advance(co);
            }
            m_lstCoroutines.RemoveAll(co => co.m_bDone);
        }

        private static void StopCoroutines(MonoBehaviour _mb)
        {
            foreach (Coroutine co in m_lstCoroutines)
            {
                if (ReferenceEquals(co.m_owner, _mb)) { co.m_bDone = true; }
            }
            m_lstCoroutines.RemoveAll(co => co.m_bDone);
        }

        #endregion

        #region destroy

        internal static void QueueDestroy(GameObject _go, float _delay)
        {
            m_lstDestroys.Add(new KeyValuePair<GameObject, double>(_go, Time.m_dTime + _delay));
        }

        /// <summary>Runs the Destroys whose delay is over.</summary>
        private static void RunDestroys()
        {
            List<GameObject> lstDue = new List<GameObject>();
            m_lstDestroys.RemoveAll(pair =>
            {
                bool bDue = Time.m_dTime + TIME_EPSILON >= pair.Value;
                if (bDue) { lstDue.Add(pair.Key); }
                return bDue;
            });
            foreach (GameObject go in lstDue) { DestroyNow(go); }
        }

        /// <summary>Destroys a GameObject with its descendants at once (OnDisable first).</summary>
        internal static void DestroyNow(GameObject _go)
        {
            if (_go.m_bDestroyed) { return; }
            // Destroying a tree runs OnDisable on its scripts but never sends OnDestroy, unlike
            // Unity, which also calls OnDestroy on each destroyed script that has run Awake.
            List<GameObject> lstTree = new List<GameObject>();
            CollectTree(_go, lstTree);
            foreach (GameObject g in lstTree)
            {
                foreach (Component comp in g.m_lstComponents.ToArray())
                {
                    if (comp is MonoBehaviour mb) { Retire(mb); }
                }
            }
            Transform parent = _go.transform.m_parent;
            if (!ReferenceEquals(parent, null))
            {
                parent.m_lstChildren.Remove(_go.transform);
                _go.transform.m_parent = null;
            }
            foreach (GameObject g in lstTree)
            {
                MarkDestroyed(g);
                m_lstObjects.Remove(g);
            }
        }

        private static void MarkDestroyed(GameObject _go)
        {
            _go.m_bDestroyed = true;
            foreach (Component comp in _go.m_lstComponents) { comp.m_bDestroyed = true; }
        }

        private static void CollectTree(GameObject _go, List<GameObject> _lst)
        {
            _lst.Add(_go);
            foreach (Transform child in _go.transform.m_lstChildren) { CollectTree(child.m_gameObject, _lst); }
        }

        #endregion

        #region physics

        /// <summary>Colliders on active objects, in creation order.</summary>
        internal static List<Collider> LiveColliders()
        {
            List<Collider> lst = new List<Collider>();
            foreach (GameObject go in m_lstObjects)
            {
                foreach (Component comp in go.m_lstComponents)
                {
                    if (comp is Collider col && col.IsLive()) { lst.Add(col); }
                }
            }
            return lst;
        }

        /// <summary>
        /// OnTriggerEnter to both objects of every pair (one a trigger, on different objects) that
        /// overlaps now and did not at the last check.
        /// </summary>
        private static void CheckTriggers()
        {
            List<Collider> lst = LiveColliders();
            HashSet<long> setNow = new HashSet<long>();
            List<Collider[]> lstEnter = new List<Collider[]>();
            for (int i = 0; i < lst.Count; i++)
            {
                for (int j = i + 1; j < lst.Count; j++)
                {
                    Collider a = lst[i], b = lst[j];
                    // In this stub, any pair in which one collider is a trigger counts, with no
                    // Rigidbody involved. Unity sends trigger messages only when at least one of
                    // the two colliders is attached to a Rigidbody.
                    if ((!a.isTrigger && !b.isTrigger) || ReferenceEquals(a.gameObject, b.gameObject) || !Physics.Overlap(a, b))
                    {
                        continue;
                    }
                    long lKey = ((long)Math.Min(a.m_iId, b.m_iId) << 32) | (uint)Math.Max(a.m_iId, b.m_iId);
                    setNow.Add(lKey);
                    // Only entering is reported: a pair that keeps overlapping or stops
                    // overlapping gets no message here. Unity also sends OnTriggerStay and
                    // OnTriggerExit.
                    if (!m_setPairs.Contains(lKey)) { lstEnter.Add(new[] { a, b }); }
                }
            }
            m_setPairs = setNow;
            foreach (Collider[] pair in lstEnter)
            {
                if (pair[0].gameObject.activeInHierarchy) { SendToObject(pair[0].gameObject, "OnTriggerEnter", pair[1]); }
                if (pair[1].gameObject.activeInHierarchy) { SendToObject(pair[1].gameObject, "OnTriggerEnter", pair[0]); }
            }
        }

        /// <summary>OnMouseDown to the object of the nearest collider under the mouse.</summary>
        private static void SendMouseDown()
        {
            Ray ray = Camera.ScreenRay(Input.mousePosition);
            RaycastHit[] hits = Physics.RaycastAll(ray, float.PositiveInfinity, -1);
            if (hits.Length > 0) { SendToObject(hits[0].collider.gameObject, "OnMouseDown"); }
        }

        #endregion

        #region scenes and prefabs

        /// <summary>Runs the scene's builder with the lifecycle deferred until it returns.</summary>
        internal static void BuildScene(string _name)
        {
            if (!m_dicScenes.TryGetValue(_name, out Action build))
            {
                Debug.LogError("Scene '" + _name + "' is not registered");
                return;
            }
            BeginBuild();
            try
            {
                build();
            }
            finally
            {
                EndBuild();
            }
        }

        internal static void RequestScene(string _name, AsyncOperation _op)
        {
            m_strPendingScene = _name;
            if (_op != null) { m_lstSceneOps.Add(_op); }
        }

        /// <summary>Destroys every object whose root is not kept, then builds the requested scene.</summary>
        private static void LoadPendingScene()
        {
            if (m_strPendingScene == null) { return; }
            string strName = m_strPendingScene;
            m_strPendingScene = null;
            if (!m_dicScenes.ContainsKey(strName))
            {
                Debug.LogError("Scene '" + strName + "' is not registered");
                return;
            }
            foreach (GameObject go in m_lstObjects.ToArray())
            {
                if (ReferenceEquals(go.transform.m_parent, null) && !go.m_bKeep) { DestroyNow(go); }
            }
            BuildScene(strName);
            foreach (AsyncOperation op in m_lstSceneOps) { op.isDone = true; }
            m_lstSceneOps.Clear();
        }

        /// <summary>The handle of a registered prefab (one per path), or null.</summary>
        internal static GameObject LoadPrefab(string _path)
        {
            if (m_dicPrefabHandles.TryGetValue(_path, out GameObject handle)) { return handle; }
            if (!m_dicPrefabs.TryGetValue(_path, out Func<GameObject> factory)) { return null; }
            handle = new GameObject(_path.Substring(_path.LastIndexOf('/') + 1), factory);
            m_dicPrefabHandles[_path] = handle;
            return handle;
        }

        #endregion

        #region frame

        /// <summary>One frame in Unity's order.</summary>
        internal static void RunFrame()
        {
            m_iFrame++;
            m_bInFrame = true;
            Time.BeginFrame();
            Input.BeginFrame();
            if (Input.GetMouseButtonDown(0)) { SendMouseDown(); }

            List<MonoBehaviour> lstLive = new List<MonoBehaviour>();
            foreach (GameObject go in m_lstObjects.ToArray())
            {
                foreach (Component comp in go.m_lstComponents)
                {
                    if (comp is MonoBehaviour mb && mb.m_bLive) { lstLive.Add(mb); }
                }
            }
            foreach (MonoBehaviour mb in lstLive)
            {
                if (!mb.m_bStarted && mb.m_bLive)
                {
                    mb.m_bStarted = true;
                    Send(mb, "Start");
                }
            }
            foreach (MonoBehaviour mb in lstLive)
            {
                if (mb.m_bStarted && mb.m_bLive) { Send(mb, "Update"); }
            }

            StepCoroutines();
            Tweener.StepAll();
            CheckTriggers();
            AudioSource.StepAll();
            RunDestroys();
            LoadPendingScene();
            Input.EndFrame();
            m_bInFrame = false;
        }

        /// <summary>Forgets everything; nothing of the game is called.</summary>
        internal static void ResetAll()
        {
            foreach (GameObject go in m_lstObjects) { MarkDestroyed(go); }
            m_lstObjects.Clear();
            m_iBuildDepth = 0;
            m_lstPending.Clear();
            m_lstCoroutines.Clear();
            m_lstDestroys.Clear();
            m_setPairs.Clear();
            m_dicScenes.Clear();
            m_dicPrefabs.Clear();
            m_dicPrefabHandles.Clear();
            m_strPendingScene = null;
            m_lstSceneOps.Clear();
            m_iFrame = 0;
            m_bInFrame = false;
            m_bIsQuit = false;
            Tweener.ResetAll();
            AudioSource.ResetAll();
            Input.ResetAll();
            Time.ResetAll();
            PlayerPrefs.Forget();
            EventSystems.EventSystem.ResetAll();
        }

        #endregion
    }
}
