// Stand-in for Unity's physics (UnityEngine): Collider, BoxCollider, CharacterController, Ray,
// RaycastHit, Physics.Raycast/RaycastAll, Plane, LayerMask and the Collision/ControllerColliderHit
// types. Plain: every collider is an axis-aligned box centred on its transform.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    #region colliders

    /// <summary>An axis-aligned box of `size` world units centred on the transform's world position.</summary>
    public class Collider : Component
    {
        public Vector3 size = Vector3.one;
        public bool isTrigger;

        /// <summary>On an active object: takes part in raycasts and trigger checks.</summary>
        internal bool IsLive() => !m_bDestroyed && m_gameObject.activeInHierarchy;
    }

    /// <summary>A box collider (the only shape here).</summary>
    public class BoxCollider : Collider { }

    /// <summary>A collider that moves by Move; nothing stops it.</summary>
    public class CharacterController : Collider
    {
        public void Move(Vector3 _motion) => transform.position += _motion;
    }

    /// <summary>Exists for the scripts' empty OnCollisionEnter.</summary>
    public class Collision { }

    /// <summary>Exists for the scripts' OnControllerColliderHit; never sent here.</summary>
    public class ControllerColliderHit
    {
        public GameObject gameObject { get; }
    }

    #endregion

    #region rays

    /// <summary>A half-line from origin along a unit direction.</summary>
    public struct Ray
    {
        private Vector3 m_vOrigin;
        private Vector3 m_vDirection;

        /// <summary>The direction is normalized.</summary>
        public Ray(Vector3 _origin, Vector3 _direction)
        {
            m_vOrigin = _origin;
            m_vDirection = _direction.normalized;
        }

        public Vector3 origin => m_vOrigin;
        public Vector3 direction => m_vDirection;

        public Vector3 GetPoint(float _distance) => m_vOrigin + m_vDirection * _distance;
    }

    /// <summary>Where a ray entered a collider.</summary>
    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        /// <summary>Outward normal of the box face the ray entered.</summary>
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
        public Transform transform => collider == null ? null : collider.transform;
    }

    /// <summary>An infinite plane given by a normal and a point on it.</summary>
    public struct Plane
    {
        private Vector3 m_vNormal;
        private float m_fDistance;

        public Plane(Vector3 _inNormal, Vector3 _inPoint)
        {
            m_vNormal = _inNormal.normalized;
            m_fDistance = -Vector3.Dot(m_vNormal, _inPoint);
        }

        /// <summary>Distance along the ray to the plane; false when parallel or behind the origin.</summary>
        public bool Raycast(Ray _ray, out float _enter)
        {
            float fDot = Vector3.Dot(_ray.direction, m_vNormal);
            if (Math.Abs(fDot) < 1e-6f)
            {
                _enter = 0f;
                return false;
            }
            _enter = (-Vector3.Dot(_ray.origin, m_vNormal) - m_fDistance) / fDot;
            return _enter > 0f;
        }
    }

    #endregion

    #region queries

    /// <summary>Ray queries against the live colliders.</summary>
    public static class Physics
    {
        /// <summary>The nearest hit within _maxDistance on the masked layers.</summary>
        public static bool Raycast(Ray _ray, out RaycastHit _hitInfo, float _maxDistance, int _layerMask)
        {
            RaycastHit[] hits = RaycastAll(_ray, _maxDistance, _layerMask);
            _hitInfo = hits.Length > 0 ? hits[0] : default(RaycastHit);
            return hits.Length > 0;
        }

        /// <summary>
        /// Every box on the masked layers the ray enters within _maxDistance, nearest first. Triggers
        /// are hit too; a box the ray starts inside is not.
        /// </summary>
        public static RaycastHit[] RaycastAll(Ray _ray, float _maxDistance, int _layerMask)
        {
            List<RaycastHit> lst = new List<RaycastHit>();
            foreach (Collider col in Engine.LiveColliders())
            {
                if ((_layerMask & (1 << col.gameObject.layer)) == 0) { continue; }
                if (IntersectBox(_ray, col, out float fDistance, out Vector3 vNormal) && fDistance <= _maxDistance)
                {
                    lst.Add(new RaycastHit { point = _ray.GetPoint(fDistance), normal = vNormal, distance = fDistance, collider = col });
                }
            }
            // OrderBy is stable: equal distances stay in creation order.
            return lst.OrderBy(h => h.distance).ToArray();
        }

        /// <summary>Slab test against the collider's box: entry distance and the face normal there.</summary>
        private static bool IntersectBox(Ray _ray, Collider _col, out float _distance, out Vector3 _normal)
        {
            Vector3 vCenter = _col.transform.position;
            double dEnter = double.NegativeInfinity, dExit = double.PositiveInfinity;
            int iEnterAxis = -1;
            _distance = 0f;
            _normal = Vector3.zero;
            for (int i = 0; i < 3; i++)
            {
                double dOrigin = Axis(_ray.origin, i), dDir = Axis(_ray.direction, i), dHalf = Math.Abs(Axis(_col.size, i)) * 0.5;
                double dMin = Axis(vCenter, i) - dHalf, dMax = Axis(vCenter, i) + dHalf;
                if (Math.Abs(dDir) < 1e-9)
                {
                    if (dOrigin < dMin || dOrigin > dMax) { return false; }
                    continue;
                }
                double t1 = (dMin - dOrigin) / dDir, t2 = (dMax - dOrigin) / dDir;
                if (t1 > t2) { (t1, t2) = (t2, t1); }
                if (t1 > dEnter)
                {
                    dEnter = t1;
                    iEnterAxis = i;
                }
                dExit = Math.Min(dExit, t2);
            }
            // Missed, behind the origin, or started inside the box.
            if (iEnterAxis < 0 || dEnter > dExit || dEnter < 0) { return false; }
            _distance = (float)dEnter;
            float fSign = Axis(_ray.direction, iEnterAxis) > 0 ? -1f : 1f;
            _normal = new Vector3(iEnterAxis == 0 ? fSign : 0f, iEnterAxis == 1 ? fSign : 0f, iEnterAxis == 2 ? fSign : 0f);
            return true;
        }

        private static double Axis(Vector3 _v, int _i) => _i == 0 ? _v.x : (_i == 1 ? _v.y : _v.z);

        /// <summary>True when the two boxes overlap (touching faces do not count).</summary>
        internal static bool Overlap(Collider _a, Collider _b)
        {
            Vector3 d = _a.transform.position - _b.transform.position;
            return Math.Abs(d.x) < (Math.Abs(_a.size.x) + Math.Abs(_b.size.x)) * 0.5f
                && Math.Abs(d.y) < (Math.Abs(_a.size.y) + Math.Abs(_b.size.y)) * 0.5f
                && Math.Abs(d.z) < (Math.Abs(_a.size.z) + Math.Abs(_b.size.z)) * 0.5f;
        }
    }

    /// <summary>The project's layers the game looks up by name: 8 AI, 9 Player, 10 Wall, 13 HandAtk.</summary>
    public struct LayerMask
    {
        private static readonly Dictionary<string, int> m_dicLayers = new Dictionary<string, int>
        {
            { "AI", 8 }, { "Player", 9 }, { "Wall", 10 }, { "HandAtk", 13 },
        };

        /// <summary>The bit mask of the named layer (0 for an unknown name).</summary>
        public static int GetMask(string _layerName) => m_dicLayers.TryGetValue(_layerName, out int iLayer) ? 1 << iLayer : 0;
    }

    #endregion
}
