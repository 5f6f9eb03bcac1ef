// Stand-in for Unity's Transform and RectTransform (UnityEngine): the parent/child hierarchy with
// local and world position, rotation and scale. Every GameObject's transform is a RectTransform.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Position, rotation and scale relative to the parent. The world transform is the parent's
    /// world transform applied to the local one.
    /// </summary>
    public class Transform : Component
    {
        #region private parameter

        internal Transform m_parent;
        internal readonly List<Transform> m_lstChildren = new List<Transform>();

        private Vector3 m_vLocalPosition = Vector3.zero;
        private Quaternion m_qLocalRotation = Quaternion.identity;
        private Vector3 m_vLocalScale = Vector3.one;

        #endregion

        #region hierarchy

        public int childCount => m_lstChildren.Count;

        public Transform GetChild(int _index) => m_lstChildren[_index];

        /// <summary>
        /// Moves under _parent as its last child (null makes it a root), keeping the world position,
        /// rotation and scale.
        /// </summary>
        public void SetParent(Transform _parent)
        {
            if (ReferenceEquals(_parent, m_parent)) { return; }
            Vector3 vPos = position;
            Quaternion qRot = rotation;
            Vector3 vScale = lossyScale;

            if (!ReferenceEquals(m_parent, null)) { m_parent.m_lstChildren.Remove(this); }
            m_parent = _parent;
            if (!ReferenceEquals(_parent, null)) { _parent.m_lstChildren.Add(this); }

            position = vPos;
            rotation = qRot;
            Vector3 vParentScale = ReferenceEquals(_parent, null) ? Vector3.one : _parent.lossyScale;
            m_vLocalScale = new Vector3(Div(vScale.x, vParentScale.x), Div(vScale.y, vParentScale.y), Div(vScale.z, vParentScale.z));
            Engine.SyncTree(m_gameObject);
        }

        /// <summary>A descendant by path "a/b", searching inactive children too.</summary>
        public Transform Find(string _path)
        {
            Transform cur = this;
            foreach (string strPart in _path.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in cur.m_lstChildren)
                {
                    if (child.name == strPart)
                    {
                        next = child;
                        break;
                    }
                }
                if (ReferenceEquals(next, null)) { return null; }
                cur = next;
            }
            return cur;
        }

        #endregion

        #region local values

        public Vector3 localPosition { get { return m_vLocalPosition; } set { m_vLocalPosition = value; } }

        public Vector3 localScale { get { return m_vLocalScale; } set { m_vLocalScale = value; } }

        /// <summary>Turns by the given Euler angles in local space.</summary>
        public void Rotate(Vector3 _eulers) => m_qLocalRotation = (m_qLocalRotation * Quaternion.Euler(_eulers)).Normalized();

        #endregion

        #region world values

        public Vector3 position
        {
            get { return ReferenceEquals(m_parent, null) ? m_vLocalPosition : m_parent.TransformPoint(m_vLocalPosition); }
            set { m_vLocalPosition = ReferenceEquals(m_parent, null) ? value : m_parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return ReferenceEquals(m_parent, null) ? m_qLocalRotation : m_parent.rotation * m_qLocalRotation; }
            set { m_qLocalRotation = (ReferenceEquals(m_parent, null) ? value : m_parent.rotation.Inverse() * value).Normalized(); }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        /// <summary>The blue axis in world space; setting it turns the transform to look that way.</summary>
        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }

        /// <summary>World scale as the product of the local scales up the hierarchy.</summary>
        internal Vector3 lossyScale => ReferenceEquals(m_parent, null) ? m_vLocalScale : Vector3.Scale(m_parent.lossyScale, m_vLocalScale);

        #endregion

        #region private function

        private Vector3 TransformPoint(Vector3 _local) => position + rotation * Vector3.Scale(lossyScale, _local);

        private Vector3 InverseTransformPoint(Vector3 _world)
        {
            Vector3 v = rotation.Inverse() * (_world - position);
            Vector3 vScale = lossyScale;
            return new Vector3(Div(v.x, vScale.x), Div(v.y, vScale.y), Div(v.z, vScale.z));
        }

        private static float Div(float _a, float _b) => _b == 0f ? 0f : _a / _b;

        #endregion
    }

    /// <summary>A Transform with the UI layout values; the anchored position is the local position.</summary>
    public class RectTransform : Transform
    {
        public Vector3 anchoredPosition3D { get { return localPosition; } set { localPosition = value; } }

        public Vector2 sizeDelta { get; set; }
    }
}
