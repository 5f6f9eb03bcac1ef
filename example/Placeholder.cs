// Builder helpers for the blank placeholders that stand in for the engine's scenes and prefabs.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builder helpers for the blank placeholders that stand in for the engine's scenes and prefabs:
/// named objects under a parent, child paths made on demand, and the few components they carry
/// (box colliders, Text, Image, RawImage). Nothing here draws or holds art.
/// </summary>
public static class Placeholder
{
    #region layers (Unity's project settings)

    public const int LAYER_AI = 8;
    public const int LAYER_PLAYER = 9;
    public const int LAYER_WALL = 10;
    public const int LAYER_END = 11;
    public const int LAYER_BORDER = 12;
    public const int LAYER_HANDATK = 13;

    #endregion

    #region objects

    /// <summary>
    /// A new object named _name, child of _parent when one is given, at the parent's origin.
    /// </summary>
    public static GameObject Obj(string _name, Transform _parent = null)
    {
        GameObject go = new GameObject(_name);
        if (_parent != null)
        {
            go.transform.SetParent(_parent);
            go.transform.localPosition = Vector3.zero;
        }
        return go;
    }

    /// <summary>
    /// A new object at the world position _pos.
    /// </summary>
    public static GameObject Obj(string _name, Transform _parent, Vector3 _pos)
    {
        GameObject go = Obj(_name, _parent);
        go.transform.position = _pos;
        return go;
    }

    /// <summary>
    /// The object at "a/b/c" under _root; each missing object on the way is made, so a panel is
    /// described by the paths its scripts look up.
    /// </summary>
    public static GameObject Path(GameObject _root, string _path)
    {
        Transform trans = _root.transform;
        foreach (string strName in _path.Split('/'))
        {
            Transform child = trans.Find(strName);
            if (child == null)
            {
                child = Obj(strName, trans).transform;
            }
            trans = child;
        }
        return trans.gameObject;
    }

    /// <summary>
    /// Like Path, and the object starts inactive (shown later by the scripts).
    /// </summary>
    public static GameObject Inactive(GameObject _root, string _path)
    {
        GameObject go = Path(_root, _path);
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// A root object with the component T, the script the prefab or scene object exists for.
    /// </summary>
    public static T Root<T>(string _name, Transform _parent = null) where T : Component
    {
        return Obj(_name, _parent).AddComponent<T>();
    }

    #endregion

    #region components

    /// <summary>
    /// A Text at _path with its starting text.
    /// </summary>
    public static Text Label(GameObject _root, string _path, string _text)
    {
        Text text = Path(_root, _path).AddComponent<Text>();
        text.text = _text;
        return text;
    }

    public static Image Picture(GameObject _root, string _path)
    {
        return Path(_root, _path).AddComponent<Image>();
    }

    public static RawImage Raw(GameObject _root, string _path)
    {
        return Path(_root, _path).AddComponent<RawImage>();
    }

    /// <summary>
    /// An axis-aligned box collider of _size (world units) centred on the object, on _layer.
    /// </summary>
    public static BoxCollider Box(GameObject _go, Vector3 _size, bool _isTrigger, int _layer)
    {
        BoxCollider box = _go.AddComponent<BoxCollider>();
        box.size = _size;
        box.isTrigger = _isTrigger;
        _go.layer = _layer;
        return box;
    }

    #endregion
}
