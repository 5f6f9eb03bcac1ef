using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands the slot layout to PlayerCreateMgr, rebuilds saved fighters, and sends the pointer aim
/// point every frame.
/// </summary>
public class SceneCreatePlayer : MonoBehaviour
{
	#region public parameter

	public Transform[] m_createTrans;
	public Transform[] m_attatkTrans;
	public Transform m_playerParent;
	public Transform m_recyclePoint;

	#endregion

	#region private parameter

	// 摄像机
	private Camera m_camera;

	#endregion

	#region private function

	void Start()
	{
		// Slot and parent transforms must be set before any fighter is created below.
		PlayerCreateMgr.Instance.SetCompoundPos(m_createTrans);
		PlayerCreateMgr.Instance.SetAttackPos(m_attatkTrans);
		PlayerCreateMgr.Instance.SetParent(m_playerParent);
		PlayerCreateMgr.Instance.SetRecyclePoint(m_recyclePoint);

		m_camera = GameObject.Find("Camera").GetComponent<Camera>();

		// 读取战机
		List<int> atkpos = PlayerData.Instance.GetAtkPos();

		for (int i = 0; i < atkpos.Count; i++)
		{
			// A saved value of 0 means the slot is empty; any other value is the fighter's level.
			if (atkpos[i] != 0)
			{
				PlayerCreateMgr.Instance.CreatePlayerAttack(i, atkpos[i]);
            }
		}

		// 读取手里战机
		List<int> awaitpos = PlayerData.Instance.GetAwaitPos();

		for (int i = 0; i < awaitpos.Count; i++)
        {
			if (awaitpos[i] != 0)
			{
				PlayerCreateMgr.Instance.CreatePlayerAwait(i, awaitpos[i]);
			}
		}

		// Automatic merging starts only after all saved fighters exist.
		StartCoroutine(PlayerCreateMgr.Instance.AutoCompound());
	}

	void Update()
    {
		RaycastHit[] hits = null;

        if (Input.GetMouseButton(0))
        {
			// 进攻
			Ray ray = m_camera.ScreenPointToRay(Input.mousePosition);

			hits = Physics.RaycastAll(ray, float.MaxValue, LayerMask.GetMask("HandAtk"));
		}

        bool b = true;

        if (hits != null && hits.Length > 0)
        {
			b = false;
        }

        // The hand-aim data is rewritten every frame, so aiming stops as soon as the mouse button
        // is released or leaves the HandAtk area.
        if (!b)
        {
			PlayerCreateMgr.Instance.SetHandAtkData(true, hits[0].point);
		}
        else
        {
			PlayerCreateMgr.Instance.SetHandAtkData(false, Vector3.zero);
		}
	}

	#endregion
}
