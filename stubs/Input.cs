// Stand-in for Unity's Input, KeyCode and Camera (UnityEngine). The camera is plain and top-down:
// screen point (x, y) is world (x, z).
using System.Collections.Generic;

namespace UnityEngine
{
    #region Input

    /// <summary>Keyboard keys (only those the game reads).</summary>
    public enum KeyCode
    {
        Escape = 27,
    }

    /// <summary>Mouse and keys as fed by EngineHost; button edges are worked out once a frame.</summary>
    public static class Input
    {
        internal static Vector3 m_vMouse;
        internal static bool m_bHeld;
        internal static readonly HashSet<KeyCode> m_setKeysDown = new HashSet<KeyCode>();

        private static bool m_bHeldFrame;
        private static bool m_bHeldLastFrame;
        private static bool m_bDown;

        public static Vector3 mousePosition => m_vMouse;

        public static bool GetMouseButton(int _button) => _button == 0 && m_bHeldFrame;

        public static bool GetMouseButtonDown(int _button) => _button == 0 && m_bDown;

        public static bool GetKeyDown(KeyCode _key) => m_setKeysDown.Contains(_key);

        internal static void BeginFrame()
        {
            m_bHeldFrame = m_bHeld;
            m_bDown = m_bHeld && !m_bHeldLastFrame;
            m_bHeldLastFrame = m_bHeld;
        }

        internal static void EndFrame() => m_setKeysDown.Clear();

        internal static void ResetAll()
        {
            m_vMouse = Vector3.zero;
            m_bHeld = m_bHeldFrame = m_bHeldLastFrame = m_bDown = false;
            m_setKeysDown.Clear();
        }
    }

    #endregion

    #region Camera

    /// <summary>A top-down camera: screen (x, y) looks straight down on world (x, z).</summary>
    public class Camera : Behaviour
    {
        /// <summary>A ray from (x, 1000, y) straight down.</summary>
        public Ray ScreenPointToRay(Vector3 _position) => ScreenRay(_position);

        /// <summary>(x, z, 0) of the world point.</summary>
        public Vector3 WorldToScreenPoint(Vector3 _position) => new Vector3(_position.x, _position.z, 0f);

        internal static Ray ScreenRay(Vector3 _position) => new Ray(new Vector3(_position.x, 1000f, _position.y), new Vector3(0f, -1f, 0f));
    }

    #endregion
}
