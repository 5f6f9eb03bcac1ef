// Stand-in for Unity's GameObject (UnityEngine): name, layer, active state, components, Find and
// SendMessage. Every GameObject gets a RectTransform as its transform.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// An entity of the scene holding components. Creating one puts it in the current scene, except
    /// for prefab handles made by Resources, which only remember their factory.
    /// </summary>
    public sealed class GameObject : Object
    {
        #region private parameter

        internal readonly List<Component> m_lstComponents = new List<Component>();

        private readonly Transform m_transform;

        private bool m_bActiveSelf = true;

        /// <summary>Set by DontDestroyOnLoad; checked on the root at a scene load.</summary>
        internal bool m_bKeep;

        /// <summary>Non-null on a prefab handle: builds one fresh copy in the scene.</summary>
        internal Func<GameObject> m_funcFactory;

        #endregion

        #region constructor

        public GameObject(string _name) : this(_name, null) => Engine.Register(this);

        /// <summary>With a factory: a prefab handle, outside the scene (no lifecycle, not found by Find).</summary>
        internal GameObject(string _name, Func<GameObject> _factory)
        {
            name = _name;
            m_funcFactory = _factory;
            m_transform = new RectTransform { m_gameObject = this };
            m_lstComponents.Add(m_transform);
        }

        #endregion

        #region public property

        public int layer { get; set; }

        public Transform transform => m_transform;

        public bool activeSelf => m_bActiveSelf;

        /// <summary>Active itself and every parent active, and not destroyed.</summary>
        public bool activeInHierarchy
        {
            get
            {
                if (m_bDestroyed || !m_bActiveSelf) { return false; }
                Transform parent = m_transform.m_parent;
                return ReferenceEquals(parent, null) || parent.m_gameObject.activeInHierarchy;
            }
        }

        #endregion

        #region public function

        public void SetActive(bool _value)
        {
            if (m_bDestroyed || m_bActiveSelf == _value) { return; }
            m_bActiveSelf = _value;
            if (m_funcFactory == null) { Engine.SyncTree(this); }
        }

        /// <summary>Adds a component; on an active object its Awake and OnEnable run before this returns (unless a build is under way).</summary>
        public T AddComponent<T>() where T : Component
        {
            T comp = (T)Activator.CreateInstance(typeof(T), true);
            comp.m_gameObject = this;
            m_lstComponents.Add(comp);
            if (m_funcFactory == null && comp is MonoBehaviour mb) { Engine.SyncBehaviour(mb); }
            return comp;
        }

        /// <summary>The first component that is a T (base classes and interfaces match).</summary>
        public T GetComponent<T>()
        {
            foreach (Component comp in m_lstComponents)
            {
                if (comp is T t) { return t; }
            }
            return default(T);
        }

        /// <summary>Components of this object and its descendants, depth first.</summary>
        public T[] GetComponentsInChildren<T>(bool _includeInactive)
        {
            List<T> lst = new List<T>();
            CollectInChildren(this, _includeInactive, lst);
            return lst.ToArray();
        }

        /// <summary>Calls the named method (public or private) on every script of this object that declares it; an inactive object gets nothing, as in Unity.</summary>
        public void SendMessage(string _methodName, object _value)
        {
            if (activeInHierarchy) { Engine.SendToObject(this, _methodName, _value); }
        }

        /// <summary>
        /// The first active object with that name. A path "a/b" looks for an active root named a,
        /// then its transform.Find("b").
        /// </summary>
        public static GameObject Find(string _name)
        {
            int iSlash = _name.IndexOf('/');
            foreach (GameObject go in Engine.m_lstObjects)
            {
                if (!go.activeInHierarchy) { continue; }
                if (iSlash < 0)
                {
                    if (go.name == _name) { return go; }
                }
                else if (ReferenceEquals(go.m_transform.m_parent, null) && go.name == _name.Substring(0, iSlash))
                {
                    Transform found = go.m_transform.Find(_name.Substring(iSlash + 1));
                    if (!ReferenceEquals(found, null) && found.m_gameObject.activeInHierarchy) { return found.m_gameObject; }
                }
            }
            return null;
        }

        #endregion

        #region private function

        private static void CollectInChildren<T>(GameObject _go, bool _includeInactive, List<T> _lst)
        {
            if (!_includeInactive && !_go.activeInHierarchy) { return; }
            foreach (Component comp in _go.m_lstComponents)
            {
                if (comp is T t) { _lst.Add(t); }
            }
            foreach (Transform child in _go.m_transform.m_lstChildren) { CollectInChildren(child.m_gameObject, _includeInactive, _lst); }
        }

        #endregion
    }
}
