/*
 * Spawns items while the game runs. Every 20 seconds it places a box in the waiting slot
 * PlayerCreateMgr reports, where -1 means none is free. A UFO appears after a random 60 to 180
 * seconds, counted only while no UFO exists.
 */
using UnityEngine;

public class SceneCreateItem : MonoBehaviour
{
	#region private parameter

	private float m_fCreateBoxTime1;
	private float m_fCreateBoxTime2;

	private float m_fCreateUFOTime;

	private float m_fRandUFOTime;

	private GameObject m_ufoObj;
	#endregion

	#region private function

	private void Start()
    {
		m_fRandUFOTime = Random.Range(60f, 180f);
	}

	void Update()
    {
        if (GlobalMgr.Instance.pStopGame)
        {
			return;
        }

		m_fCreateBoxTime1 += Time.deltaTime;
		if (m_fCreateBoxTime1 >= 20)
        {
			int emptyID = PlayerCreateMgr.Instance.CheckLeisure();
            if (emptyID != -1)
            {
				CreateBoxItem(1, emptyID);
			}
			// The box timer restarts even when no slot was free, so the next try comes 20 seconds
			// later.
			m_fCreateBoxTime1 = 0;
        }

		if (m_ufoObj == null)
		{
			m_fCreateUFOTime += Time.deltaTime;

			if (m_fCreateUFOTime >= m_fRandUFOTime)
			{
				m_ufoObj = Instantiate(Resources.Load("Prefabs/Item/UFOItem")) as GameObject;
				m_ufoObj.transform.localScale = Vector3.one;

				UFOItem ufoItem = m_ufoObj.GetComponent<UFOItem>();

				long[] atkData = PlayerCreateMgr.Instance.GetTotalAtkAndMaxAtk();

				// UFO hit points are 15 times the first returned value, and the second value goes
				// to SetSubHp.
				ufoItem.SetHp(atkData[0] * 15);
				ufoItem.SetSubHp(atkData[1]);

				m_fRandUFOTime = Random.Range(60f, 180f);
				m_fCreateUFOTime = 0;
			}
		}
	}

	void CreateBoxItem(int _boxId, int _posId)
    {
		GameObject item = Instantiate(Resources.Load("Prefabs/Item/BoxItem" + _boxId)) as GameObject;
		item.transform.position = PlayerCreateMgr.Instance.GetAwaitPos(_posId);
		item.transform.localScale = Vector3.one;

		// The slot is marked with 1 when the box appears. The box callback later creates a fighter
		// of the unlocked level minus 6, at least 1: unlocked 10 gives 4, and unlocked 5 gives 1.
		PlayerCreateMgr.Instance.SetAwaitExist(_posId, 1);

		item.GetComponent<BoxItem>().SetCallBack(delegate
        {
			int level = PlayerData.Instance.pUnlockPlaneLevel - 6;
			if (level <= 0)
            {
				level = 1;
			}
			PlayerCreateMgr.Instance.CreatePlayerAwait(_posId, level);
		});

	}

	#endregion
}
