/*
 * Spawns a named effect prefab at a position and destroys it two seconds later; the manager keeps
 * no state, so each call loads and instantiates afresh.
 */
using UnityEngine;

/// <summary>
/// Singleton that shows the effects under Resources/Prefabs/Effects, each for 2 seconds.
/// </summary>
public class EffectCreateMgr
{
    private static EffectCreateMgr m_Instance;

    public static EffectCreateMgr Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new EffectCreateMgr();
            }
            return m_Instance;
        }
    }

    public void CreateEffObj(string _name, Vector3 _pos)
    {
        GameObject obj = Object.Instantiate(Resources.Load("Prefabs/Effects/" + _name)) as GameObject;
        obj.transform.position = _pos;
        Object.Destroy(obj, 2f);
    }
}
