// Stand-in for Unity's UnityEngine.EventSystems: the pointer handler interfaces, PointerEventData,
// RaycastResult and the EventSystem component. No UI raycasting happens here.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    #region handlers

    /// <summary>Told when a pointer presses on the element.</summary>
    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData _eventData);
    }

    /// <summary>Told when the pointer that pressed is released.</summary>
    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData _eventData);
    }

    /// <summary>Told when a press and release happen on the element.</summary>
    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData _eventData);
    }

    /// <summary>Told when the pointer leaves the element.</summary>
    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData _eventData);
    }

    #endregion

    #region event data

    /// <summary>A pointer event: where it happened.</summary>
    public class PointerEventData
    {
        public PointerEventData(EventSystem _eventSystem) { }

        /// <summary>Screen point of the pointer.</summary>
        public Vector2 position { get; set; }
    }

    /// <summary>One UI element hit by EventSystem.RaycastAll (never produced here).</summary>
    public struct RaycastResult { }

    #endregion

    #region EventSystem

    /// <summary>The UI input hub; `current` is the last one enabled.</summary>
    public class EventSystem : MonoBehaviour
    {
        private static readonly List<EventSystem> m_lstEnabled = new List<EventSystem>();

        public static EventSystem current => m_lstEnabled.Count > 0 ? m_lstEnabled[m_lstEnabled.Count - 1] : null;

        /// <summary>Leaves the list empty: nothing of the UI is hit here.</summary>
        public void RaycastAll(PointerEventData _eventData, List<RaycastResult> _raycastResults) => _raycastResults.Clear();

        private void OnEnable() => m_lstEnabled.Add(this);

        private void OnDisable() => m_lstEnabled.Remove(this);

        internal static void ResetAll() => m_lstEnabled.Clear();
    }

    #endregion
}
