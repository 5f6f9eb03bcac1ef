using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Singleton that owns every enemy on the field: it spawns the rows, removes killed enemies and
/// clears the field into stored income when one reaches the base.
/// </summary>
public class AiCreateMgr
{
    private static AiCreateMgr m_Instance;

    private List<Ai> m_lstAi;
    private Object m_aiResObj;

    private AiCreateMgr()
    {
        m_lstAi = new List<Ai>();
        m_aiResObj = Resources.Load("Prefabs/Ai/Ai");
    }

    public static AiCreateMgr Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new AiCreateMgr();
            }
            return m_Instance;
        }
    }

    /// <summary>
    /// One enemy a lane. Its score is the rank's recommended power times 1 to 5; one enemy in 20
    /// is a star, which pays a diamond instead.
    /// </summary>
    public void CreateAi(Transform[] _trans, Transform _parent)
    {
        for (int i = 0; i < _trans.Length; i++)
        {
            GameObject obj = Object.Instantiate(m_aiResObj) as GameObject;
            obj.transform.SetParent(_parent);
            obj.transform.position = _trans[i].position;

            Ai ai = obj.GetComponent<Ai>();
            long score = GlobalMgr.Instance.GradingGetFighting() * Random.Range(1, 6);
            ai.Init(score, Random.Range(0, 20) == 0 ? Ai.AiType.Star : Ai.AiType.Common);
            m_lstAi.Add(ai);
        }
    }

    public void DestoryAi(Ai _ai)
    {
        if (m_lstAi.Remove(_ai))
        {
            Object.Destroy(_ai.gameObject);
        }
    }

    /// <summary>
    /// True when some enemy is within _dis of _pos.
    /// </summary>
    public bool Distance(Vector3 _pos, float _dis)
    {
        for (int i = 0; i < m_lstAi.Count; i++)
        {
            if (Vector3.Distance(m_lstAi[i].transform.position, _pos) <= _dis)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Position of the enemy nearest to _pos; with no enemy, straight ahead of _pos.
    /// </summary>
    public Vector3 NearbyAi(Vector3 _pos)
    {
        Vector3 nearbyPos = _pos + Vector3.forward;
        float fMinDis = float.MaxValue;
        for (int i = 0; i < m_lstAi.Count; i++)
        {
            float fDis = Vector3.Distance(m_lstAi[i].transform.position, _pos);
            if (fDis < fMinDis)
            {
                fMinDis = fDis;
                nearbyPos = m_lstAi[i].transform.position;
            }
        }
        return nearbyPos;
    }

    /// <summary>
    /// Every enemy's score goes into the stored income, then all are removed and the game saved.
    /// </summary>
    public void ClearAiAddScore()
    {
        for (int i = 0; i < m_lstAi.Count; i++)
        {
            PlayerData.Instance.pSaveGetMoney += m_lstAi[i].GetScore();
            Object.Destroy(m_lstAi[i].gameObject);
        }
        m_lstAi.Clear();
        PlayerData.Instance.Save();
    }
}
