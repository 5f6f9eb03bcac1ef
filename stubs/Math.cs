// Stand-in for Unity's math types (UnityEngine): Vector2, Vector3, Vector4, Quaternion (Unity's
// Z-then-X-then-Y Euler convention), Mathf, Color and Random.
using System;

namespace UnityEngine
{
    #region Vector2

    /// <summary>A 2D point or direction; converts to and from Vector3 (z dropped or 0).</summary>
    public struct Vector2
    {
        public float x, y;

        public Vector2(float _x, float _y) { x = _x; y = _y; }

        public static implicit operator Vector3(Vector2 _v) => new Vector3(_v.x, _v.y, 0f);

        public static implicit operator Vector2(Vector3 _v) => new Vector2(_v.x, _v.y);
    }

    #endregion

    #region Vector3

    /// <summary>A 3D point or direction (Unity axes: +Y up, +Z forward).</summary>
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float _x, float _y, float _z) { x = _x; y = _y; z = _z; }

        public static Vector3 zero => new Vector3(0f, 0f, 0f);
        public static Vector3 one => new Vector3(1f, 1f, 1f);
        public static Vector3 up => new Vector3(0f, 1f, 0f);
        public static Vector3 forward => new Vector3(0f, 0f, 1f);
        public static Vector3 back => new Vector3(0f, 0f, -1f);
        public static Vector3 right => new Vector3(1f, 0f, 0f);

        public float magnitude => (float)Math.Sqrt((double)x * x + (double)y * y + (double)z * z);

        /// <summary>Unit length in the same direction; a (near) zero vector gives zero.</summary>
        public Vector3 normalized
        {
            get
            {
                float fLen = magnitude;
                return fLen > 1e-5f ? this / fLen : zero;
            }
        }

        public static float Distance(Vector3 _a, Vector3 _b) => (_a - _b).magnitude;

        /// <summary>Linear blend with _t clamped to [0, 1].</summary>
        public static Vector3 Lerp(Vector3 _a, Vector3 _b, float _t)
        {
            _t = Mathf.Clamp01(_t);
            return new Vector3(_a.x + (_b.x - _a.x) * _t, _a.y + (_b.y - _a.y) * _t, _a.z + (_b.z - _a.z) * _t);
        }

        /// <summary>Component-wise product.</summary>
        public static Vector3 Scale(Vector3 _a, Vector3 _b) => new Vector3(_a.x * _b.x, _a.y * _b.y, _a.z * _b.z);

        internal static float Dot(Vector3 _a, Vector3 _b) => _a.x * _b.x + _a.y * _b.y + _a.z * _b.z;

        public static Vector3 operator +(Vector3 _a, Vector3 _b) => new Vector3(_a.x + _b.x, _a.y + _b.y, _a.z + _b.z);
        public static Vector3 operator -(Vector3 _a, Vector3 _b) => new Vector3(_a.x - _b.x, _a.y - _b.y, _a.z - _b.z);
        public static Vector3 operator *(Vector3 _a, float _d) => new Vector3(_a.x * _d, _a.y * _d, _a.z * _d);
        public static Vector3 operator /(Vector3 _a, float _d) => new Vector3(_a.x / _d, _a.y / _d, _a.z / _d);
    }

    #endregion

    #region Vector4

    /// <summary>Four floats, used for shader values.</summary>
    public struct Vector4
    {
        public float x, y, z, w;

        public Vector4(float _x, float _y, float _z, float _w) { x = _x; y = _y; z = _z; w = _w; }
    }

    #endregion

    #region Quaternion

    /// <summary>
    /// A rotation. Euler angles follow Unity: Z first, then X, then Y (q = qY * qX * qZ). Angles read
    /// back lie in [0, 360) and snap to a whole number within 1e-3 of one.
    /// </summary>
    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float _x, float _y, float _z, float _w) { x = _x; y = _y; z = _z; w = _w; }

        public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

        #region construction

        public static Quaternion Euler(float _x, float _y, float _z)
        {
            double dHx = _x * Math.PI / 360.0, dHy = _y * Math.PI / 360.0, dHz = _z * Math.PI / 360.0;
            double sx = Math.Sin(dHx), cx = Math.Cos(dHx);
            double sy = Math.Sin(dHy), cy = Math.Cos(dHy);
            double sz = Math.Sin(dHz), cz = Math.Cos(dHz);
            // qY * qX * qZ written out.
            return new Quaternion(
                (float)(cy * sx * cz + sy * cx * sz),
                (float)(sy * cx * cz - cy * sx * sz),
                (float)(cy * cx * sz - sy * sx * cz),
                (float)(cy * cx * cz + sy * sx * sz));
        }

        public static Quaternion Euler(Vector3 _euler) => Euler(_euler.x, _euler.y, _euler.z);

        /// <summary>
        /// The rotation whose forward is _forward and whose up is as close to Vector3.up as possible.
        /// A zero forward gives identity; a vertical forward keeps the right axis at +X.
        /// </summary>
        public static Quaternion LookRotation(Vector3 _forward)
        {
            Vector3 vUp = Vector3.up;
            double fx = _forward.x, fy = _forward.y, fz = _forward.z;
            double dLen = Math.Sqrt(fx * fx + fy * fy + fz * fz);
            if (dLen < 1e-6) { return identity; }
            fx /= dLen; fy /= dLen; fz /= dLen;

            // right = up x forward
            double rx = vUp.y * fz - vUp.z * fy;
            double ry = vUp.z * fx - vUp.x * fz;
            double rz = vUp.x * fy - vUp.y * fx;
            double dRightLen = Math.Sqrt(rx * rx + ry * ry + rz * rz);
            if (dRightLen < 1e-9)
            {
                // Looking along the up axis: take +X without its part along forward.
                rx = 1.0 - fx * fx; ry = -fx * fy; rz = -fx * fz;
                dRightLen = Math.Sqrt(rx * rx + ry * ry + rz * rz);
            }
            rx /= dRightLen; ry /= dRightLen; rz /= dRightLen;

            // up = forward x right
            double ux = fy * rz - fz * ry;
            double uy = fz * rx - fx * rz;
            double uz = fx * ry - fy * rx;

            return FromAxes(rx, ry, rz, ux, uy, uz, fx, fy, fz);
        }

        /// <summary>The rotation whose matrix columns are the right, up and forward axes.</summary>
        private static Quaternion FromAxes(double m00, double m10, double m20, double m01, double m11, double m21, double m02, double m12, double m22)
        {
            double dTrace = m00 + m11 + m22;
            double qx, qy, qz, qw, s;
            if (dTrace > 0)
            {
                s = Math.Sqrt(dTrace + 1.0) * 2.0;
                qw = 0.25 * s; qx = (m21 - m12) / s; qy = (m02 - m20) / s; qz = (m10 - m01) / s;
            }
            else if (m00 > m11 && m00 > m22)
            {
                s = Math.Sqrt(1.0 + m00 - m11 - m22) * 2.0;
                qw = (m21 - m12) / s; qx = 0.25 * s; qy = (m01 + m10) / s; qz = (m02 + m20) / s;
            }
            else if (m11 > m22)
            {
                s = Math.Sqrt(1.0 + m11 - m00 - m22) * 2.0;
                qw = (m02 - m20) / s; qx = (m01 + m10) / s; qy = 0.25 * s; qz = (m12 + m21) / s;
            }
            else
            {
                s = Math.Sqrt(1.0 + m22 - m00 - m11) * 2.0;
                qw = (m10 - m01) / s; qx = (m02 + m20) / s; qy = (m12 + m21) / s; qz = 0.25 * s;
            }
            return new Quaternion((float)qx, (float)qy, (float)qz, (float)qw);
        }

        #endregion

        #region operations

        /// <summary>Normalized linear blend along the shorter way, _t clamped to [0, 1].</summary>
        public static Quaternion Lerp(Quaternion _a, Quaternion _b, float _t)
        {
            _t = Mathf.Clamp01(_t);
            float fSign = (_a.x * _b.x + _a.y * _b.y + _a.z * _b.z + _a.w * _b.w) < 0f ? -1f : 1f;
            float fA = 1f - _t, fB = _t * fSign;
            return new Quaternion(_a.x * fA + _b.x * fB, _a.y * fA + _b.y * fB, _a.z * fA + _b.z * fB, _a.w * fA + _b.w * fB).Normalized();
        }

        public static Quaternion operator *(Quaternion _a, Quaternion _b)
        {
            return new Quaternion(
                _a.w * _b.x + _a.x * _b.w + _a.y * _b.z - _a.z * _b.y,
                _a.w * _b.y + _a.y * _b.w + _a.z * _b.x - _a.x * _b.z,
                _a.w * _b.z + _a.z * _b.w + _a.x * _b.y - _a.y * _b.x,
                _a.w * _b.w - _a.x * _b.x - _a.y * _b.y - _a.z * _b.z);
        }

        /// <summary>Rotates the vector.</summary>
        public static Vector3 operator *(Quaternion _q, Vector3 _v)
        {
            // t = 2 * (q.xyz x v); v' = v + w * t + q.xyz x t
            float tx = 2f * (_q.y * _v.z - _q.z * _v.y);
            float ty = 2f * (_q.z * _v.x - _q.x * _v.z);
            float tz = 2f * (_q.x * _v.y - _q.y * _v.x);
            return new Vector3(
                _v.x + _q.w * tx + (_q.y * tz - _q.z * ty),
                _v.y + _q.w * ty + (_q.z * tx - _q.x * tz),
                _v.z + _q.w * tz + (_q.x * ty - _q.y * tx));
        }

        internal Quaternion Normalized()
        {
            double dLen = Math.Sqrt((double)x * x + (double)y * y + (double)z * z + (double)w * w);
            return dLen < 1e-12 ? identity : new Quaternion((float)(x / dLen), (float)(y / dLen), (float)(z / dLen), (float)(w / dLen));
        }

        internal Quaternion Inverse()
        {
            Quaternion q = Normalized();
            return new Quaternion(-q.x, -q.y, -q.z, q.w);
        }

        #endregion

        #region euler angles

        /// <summary>Pitch, yaw and roll in degrees, each in [0, 360).</summary>
        public Vector3 eulerAngles
        {
            get
            {
                double dLen = Math.Sqrt((double)x * x + (double)y * y + (double)z * z + (double)w * w);
                if (dLen < 1e-12) { return Vector3.zero; }
                double qx = x / dLen, qy = y / dLen, qz = z / dLen, qw = w / dLen;
                double m00 = 1 - 2 * (qy * qy + qz * qz);
                double m02 = 2 * (qx * qz + qw * qy);
                double m10 = 2 * (qx * qy + qw * qz);
                double m11 = 1 - 2 * (qx * qx + qz * qz);
                double m12 = 2 * (qy * qz - qw * qx);
                double m20 = 2 * (qx * qz - qw * qy);
                double m22 = 1 - 2 * (qx * qx + qy * qy);

                double dSinX = Math.Max(-1.0, Math.Min(1.0, -m12));
                double dX = Math.Asin(dSinX), dY, dZ;
                if (Math.Abs(dSinX) < 0.9999999)
                {
                    dY = Math.Atan2(m02, m22);
                    dZ = Math.Atan2(m10, m11);
                }
                else
                {
                    // Gimbal lock: put all the yaw in Y.
                    dY = Math.Atan2(-m20, m00);
                    dZ = 0;
                }
                return new Vector3(CleanAngle(dX), CleanAngle(dY), CleanAngle(dZ));
            }
        }

        /// <summary>Radians to degrees in [0, 360), snapped to a whole number within 1e-3.</summary>
        private static float CleanAngle(double _rad)
        {
            double dDeg = _rad * 180.0 / Math.PI % 360.0;
            if (dDeg < 0) { dDeg += 360.0; }
            double dRound = Math.Round(dDeg);
            if (Math.Abs(dDeg - dRound) < 1e-3) { dDeg = dRound; }
            return dDeg >= 360.0 || dDeg == 0.0 ? 0f : (float)dDeg;
        }

        #endregion
    }

    #endregion

    #region Mathf

    /// <summary>Float helpers.</summary>
    public static class Mathf
    {
        public static float Max(float _a, float _b) => _a > _b ? _a : _b;

        public static int RoundToInt(float _f) => (int)Math.Round(_f);

        internal static float Clamp01(float _value) => _value < 0f ? 0f : (_value > 1f ? 1f : _value);
    }

    #endregion

    #region Color

    /// <summary>An RGBA colour, each channel 0 to 1.</summary>
    public struct Color
    {
        public float r, g, b, a;

        public Color(float _r, float _g, float _b, float _a) { r = _r; g = _g; b = _b; a = _a; }
    }

    #endregion

    #region Random

    /// <summary>Random numbers from one shared generator.</summary>
    public static class Random
    {
        private static readonly System.Random m_random = new System.Random();

        /// <summary>A float in [_min, _max].</summary>
        public static float Range(float _min, float _max) => _min + (float)m_random.NextDouble() * (_max - _min);

        /// <summary>An int in [_min, _max): the upper bound is excluded; an empty range gives _min.</summary>
        public static int Range(int _min, int _max) => _max <= _min ? _min : m_random.Next(_min, _max);
    }

    #endregion
}
