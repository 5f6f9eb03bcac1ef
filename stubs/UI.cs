// Stand-in for Unity's UI types: Text, Image, RawImage and their Graphic base (UnityEngine.UI), and
// Canvas, Material, Texture2D, ICanvasRaycastFilter and RectTransformUtility (UnityEngine).
// Nothing is drawn; RectTransformUtility works in 2D without projection.

namespace UnityEngine
{
    #region rendering assets

    /// <summary>An image asset (blank here: only its name).</summary>
    public class Texture2D : Object { }

    /// <summary>Draws nothing; shader values are accepted and forgotten.</summary>
    public class Material : Object
    {
        public void SetVector(string _name, Vector4 _value) { }
    }

    #endregion

    #region canvas

    /// <summary>Root of a UI tree (marks it only).</summary>
    public class Canvas : Behaviour { }

    /// <summary>Lets a UI element refuse pointer hits at some points.</summary>
    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 _sp, Camera _eventCamera);
    }

    /// <summary>
    /// Screen points against a RectTransform in 2D: the rect's world (x, y) is its centre and
    /// sizeDelta its size; the camera is not used.
    /// </summary>
    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform _rect, Vector2 _screenPoint, Camera _cam, out Vector2 _localPoint)
        {
            Vector3 vCenter = _rect.position;
            _localPoint = new Vector2(_screenPoint.x - vCenter.x, _screenPoint.y - vCenter.y);
            return true;
        }

        public static bool RectangleContainsScreenPoint(RectTransform _rect, Vector2 _screenPoint, Camera _cam)
        {
            ScreenPointToLocalPointInRectangle(_rect, _screenPoint, _cam, out Vector2 vLocal);
            Vector2 vSize = _rect.sizeDelta;
            return System.Math.Abs(vLocal.x) <= System.Math.Abs(vSize.x) * 0.5f && System.Math.Abs(vLocal.y) <= System.Math.Abs(vSize.y) * 0.5f;
        }
    }

    #endregion
}

namespace UnityEngine.UI
{
    /// <summary>Base of the drawn UI elements.</summary>
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
        public bool raycastTarget { get; set; } = true;
        public Material material { get; } = new Material();
    }

    /// <summary>A UI label.</summary>
    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    /// <summary>A UI sprite, possibly partly filled.</summary>
    public class Image : Graphic
    {
        /// <summary>How much of the image shows, 0 to 1.</summary>
        public float fillAmount { get; set; } = 1f;
    }

    /// <summary>A UI element showing a texture.</summary>
    public class RawImage : Graphic
    {
        public Texture2D texture { get; set; }
    }
}
