/*
 * Every 0.9 seconds of unpaused time, asks AiCreateMgr to spawn enemies at all spawn points except
 * one to three removed at random. Each frame it also toggles the game panel effect by
 * AiCreateMgr.Distance to the end trigger with 15.
 */
using System.Collections.Generic;
using UnityEngine;

public class SceneCreateAi : MonoBehaviour
{
    #region public parameter

    public Transform[] m_createTrans;
	public Transform m_aiParent;
	public Transform m_endTrigger;

    #endregion

    #region private parameter

    private float m_fCreateTime;
	private float m_fCreateStarTime;

	private List<Transform> m_lstCreateTrans;

	private int m_iVacancyCount;

	private GamePanel m_gamePanel;

	#endregion

	#region private function

	void Start()
    {
		m_lstCreateTrans = new List<Transform>();
	}

    void Update()
    {
        if (GlobalMgr.Instance.pStopGame)
        {
			return;
        }

		m_fCreateTime += Time.deltaTime;

        if (m_fCreateTime >= 0.9f)
        {
			CreateVacancyAi();
			m_fCreateTime = 0;
        }

        if (m_gamePanel == null)
        {
			m_gamePanel = (GamePanel)UIManage.Instance.GetPanel("GamePanel");
		}
        else
        {
            if (AiCreateMgr.Instance.Distance(m_endTrigger.position, 15))
            {
				m_gamePanel.ActiveEffObj(true);
			}
            else
            {
				m_gamePanel.ActiveEffObj(false);
			}
		}
	}

	void CreateVacancyAi()
    {
		m_lstCreateTrans.Clear();

		for (int i = 0; i < m_createTrans.Length; i++)
        {
			m_lstCreateTrans.Add(m_createTrans[i]);
		}

		// Random.Range with ints excludes the maximum, so 1 to 3 points stay empty; with 5 points
		// and 2 removed, 3 enemies spawn. The spawn array needs at least 3 entries, or RemoveAt
		// runs on an empty list and throws.
		int iVacancyCount = Random.Range(1, 4);

		for (int i = 0; i < iVacancyCount; i++)
        {
			m_lstCreateTrans.RemoveAt(Random.Range(0, m_lstCreateTrans.Count));
		}

		AiCreateMgr.Instance.CreateAi(m_lstCreateTrans.ToArray(), m_aiParent);
	}

	#endregion
}
