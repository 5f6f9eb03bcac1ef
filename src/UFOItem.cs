using UnityEngine;

/// <summary>
/// Flying target that glides to and fro above the field. While it lives the fighters' power is
/// lowered (GlobalMgr.pSubAttack); each tap takes SubHp off its hit points, and it is gone at 0.
/// </summary>
public class UFOItem : MonoBehaviour
{
	#region private parameter

	private long m_lHp;
	private long m_lSubHp;

	private float m_fMoveSpeed = 4f;
	private float m_fMaxX = 8f;
	private float m_fDir = 1f;

	#endregion

	#region public function

	public void SetHp(long _hp)
	{
		m_lHp = _hp;
	}

	/// <summary>
	/// Damage of one tap.
	/// </summary>
	public void SetSubHp(long _subHp)
	{
		m_lSubHp = _subHp;
	}

	#endregion

	#region private function

	void Start()
	{
		transform.position = new Vector3(-m_fMaxX, 1f, 25f);
		GlobalMgr.Instance.pSubAttack = true;

		// The first UFO after the tutorial explains itself.
		if (PlayerData.Instance.pGuideFinish == 0 && PlayerData.Instance.pGuideUFO == 1)
		{
			GuidePanel panel = (GuidePanel)UIManage.Instance.GetPanel("GuidePanel");
			panel.Show();
			panel.SetGuideUFO();
		}
	}

	void Update()
	{
		if (GlobalMgr.Instance.pStopGame)
		{
			return;
		}

		transform.position += Vector3.right * m_fDir * m_fMoveSpeed * Time.deltaTime;
		if (transform.position.x * m_fDir >= m_fMaxX)
		{
			m_fDir = -m_fDir;
		}
	}

	private void OnMouseDown()
	{
		if (GlobalMgr.Instance.pStopGame)
		{
			return;
		}

		m_lHp -= m_lSubHp;
		if (m_lHp <= 0)
		{
			GlobalMgr.Instance.pSubAttack = false;
			Destroy(gameObject);
		}
	}

	#endregion
}
