// Stand-in for Unity's Object (UnityEngine): the base of every engine object, with Unity's "fake
// null" (a destroyed object compares equal to null), Instantiate, Destroy and DontDestroyOnLoad.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Base class of everything the engine owns. A destroyed object still exists as a C# reference
    /// but compares equal to null, as in Unity.
    /// </summary>
    public class Object
    {
        #region private parameter

        private static int m_iNextId = 1;

        private string m_strName = "";

        /// <summary>Unique id, used to key pairs of colliders.</summary>
        internal readonly int m_iId = m_iNextId++;

        internal bool m_bDestroyed;

        #endregion

        #region public property

        public virtual string name { get { return m_strName; } set { m_strName = value; } }

        #endregion

        #region null semantics

        /// <summary>True for a real null reference and for a destroyed object.</summary>
        internal static bool IsNull(Object _obj) => ReferenceEquals(_obj, null) || _obj.m_bDestroyed;

        public static bool operator ==(Object _a, Object _b)
        {
            bool bNullA = IsNull(_a);
            bool bNullB = IsNull(_b);
            if (bNullA || bNullB) { return bNullA && bNullB; }
            return ReferenceEquals(_a, _b);
        }

        public static bool operator !=(Object _a, Object _b)
        {
            return !(_a == _b);
        }

        public override bool Equals(object _other) => _other is Object obj ? this == obj : false;

        public override int GetHashCode() => m_iId;

        #endregion

        #region static function

        /// <summary>
        /// Builds a fresh copy of a prefab loaded through Resources: the registered factory runs with
        /// the lifecycle deferred until it returns, and the root is named "&lt;prefab&gt;(Clone)".
        /// Only prefab handles can be copied here.
        /// </summary>
        public static Object Instantiate(Object _original)
        {
            GameObject prefab = _original as GameObject;
            if (IsNull(prefab) || prefab.m_funcFactory == null)
            {
                throw new ArgumentException("Instantiate: only prefabs loaded through Resources can be copied here");
            }

            GameObject clone;
            Engine.BeginBuild();
            try
            {
                clone = prefab.m_funcFactory();
                clone.name = prefab.name + "(Clone)";
            }
            finally
            {
                Engine.EndBuild();
            }
            return clone;
        }

        /// <summary>Destroys the GameObject (the only kind destroyed here) at the end of the frame once _delay seconds of game time have passed.</summary>
        public static void Destroy(Object _obj, float _delay = 0f)
        {
            if (IsNull(_obj)) { return; }
            if (!(_obj is GameObject go)) { throw new ArgumentException("Destroy: only GameObjects can be destroyed here"); }
            Engine.QueueDestroy(go, _delay);
        }

        /// <summary>Keeps the object's hierarchy through scene loads (effective on root objects, as in Unity).</summary>
        public static void DontDestroyOnLoad(Object _obj)
        {
            GameObject go = _obj as GameObject;
            if (ReferenceEquals(go, null) && _obj is Component comp) { go = comp.gameObject; }
            if (!IsNull(go)) { go.m_bKeep = true; }
        }

        #endregion
    }
}
