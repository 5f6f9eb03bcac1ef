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

	/// <summary>
	/// The fighter held by the finger, null when none is dragged.
	/// </summary>
	private PlayerCompound m_dragPlayer;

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

        // The hand-aim data is rewritten every frame, so aiming stops as soon as the mouse button
        // is released or leaves the HandAtk area.
        if (hits != null && hits.Length > 0)
        {
			PlayerCreateMgr.Instance.SetHandAtkData(true, hits[0].point);
		}
        else
        {
			PlayerCreateMgr.Instance.SetHandAtkData(false, Vector3.zero);
		}

		DragPlayer();
	}

	/// <summary>
	/// A press on a fighter picks it up, the held finger moves it over the ground and the release
	/// drops it, where PlayerCompound checks for a slot, a merge or the recycle point. It works while
	/// the game is stopped, since tutorial steps 1 and 2 ask for drags then.
	/// </summary>
	void DragPlayer()
	{
		Ray ray = m_camera.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;

		// A merging fighter belongs to its merge animation until it is destroyed: it is not picked up.
		if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hit, float.MaxValue, LayerMask.GetMask("Player"))
			&& hit.transform.GetComponent<PlayerCompound>().GetStatus() != PlayerCompound.Status.Compound)
		{
			m_dragPlayer = hit.transform.GetComponent<PlayerCompound>();
			m_dragPlayer.OnDragStart();
		}

		if (m_dragPlayer == null)
		{
			return;
		}

		if (Input.GetMouseButton(0))
		{
			float fEnter;
			if (new Plane(Vector3.up, m_dragPlayer.transform.position).Raycast(ray, out fEnter))
			{
				m_dragPlayer.transform.position = ray.GetPoint(fEnter);
			}
			m_dragPlayer.OnDrag();
		}
		else
		{
			m_dragPlayer.OnDragEnd();
			m_dragPlayer = null;
		}
	}

	#endregion
}
