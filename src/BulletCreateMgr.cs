/*
 * Fires the player's bullets from a pool that only grows. CreateBullet takes the first bullet
 * whose object is inactive, or instantiates one from the PlayerBullet prefab and adds it to the
 * list. It then places, arms and activates that bullet, so a bullet becomes reusable once its
 * object is set inactive.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Singleton that fires bullets, reusing those that have gone inactive.
/// </summary>
public class BulletCreateMgr
{
    private static BulletCreateMgr m_Instance;

    private List<PlayerBullet> m_lstBullet;
    private Object m_bulletResObj;

    private BulletCreateMgr()
    {
        m_lstBullet = new List<PlayerBullet>();
        m_bulletResObj = Resources.Load("Prefabs/Bullet/PlayerBullet");
    }

    public static BulletCreateMgr Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new BulletCreateMgr();
            }
            return m_Instance;
        }
    }

    public void CreateBullet(int _level, Vector3 _pos, Vector3 _euler, long _atk)
    {
        // A bullet counts as free only while its own object is inactive; with none free, the pool
        // grows by one.
        PlayerBullet bullet = m_lstBullet.Find(item => !item.gameObject.activeSelf);
        if (bullet == null)
        {
            bullet = (Object.Instantiate(m_bulletResObj) as GameObject).GetComponent<PlayerBullet>();
            m_lstBullet.Add(bullet);
        }

        bullet.transform.position = _pos;
        bullet.transform.eulerAngles = _euler;
        bullet.SetAtk(_atk);
        bullet.SetModel(_level);
        // Activation comes last, after position, angle, attack and model are set.
        bullet.gameObject.SetActive(true);
    }
}
