/*
 * Enemy that moves toward -z at 3.5 units per second unless the game is stopped, and shows its
 * score as text. After Init its hit points equal that score. Bullets call SubHp, and when it
 * reports death they read IsStarType and GetScore to pay the reward before the manager removes the
 * enemy.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ai : MonoBehaviour
{
	#region public parameter

	public enum AiType
    {
		Common = 0,
		Star = 1,
    }

	public GameObject m_model1;
	public GameObject m_model2;
	public Text m_text;
	public GameObject m_hitEff;

	#endregion

	#region private parameter

	private long m_lScore = 200;
	private long m_lHp;
	private float m_fMoveSpeed = 3.5f;

	private AiType m_aiType;

	#endregion

	#region public function

	public void Init(long _score, AiType aiType)
    {
		m_lScore = _score;
		m_lHp = m_lScore;
		m_text.text = Formula.GetStringMoney(m_lScore);

		m_aiType = aiType;

		m_model1.SetActive(false);
		m_model2.SetActive(false);
		m_hitEff.SetActive(false);

		if (m_aiType == AiType.Common)
        {
			m_model1.SetActive(true);
		}
		else 
		{
			m_model2.SetActive(true);
		}
	}

	#endregion

	#region private function

	void Update()
    {
        if (GlobalMgr.Instance.pStopGame)
        {
			return;
        }

		transform.position += Vector3.back * m_fMoveSpeed * Time.deltaTime;
    }

	public bool SubHp(long _hp)
	{
		// Example: Init(200, ...) gives 200 hp. SubHp(1) leaves 199 and returns false, while a hit
		// that brings hp to 0 or below returns true without replaying the effect.
		m_lHp -= _hp;

		if (m_lHp <= 0)
        {
			return true;
		}

		m_hitEff.SetActive(false);
		m_hitEff.SetActive(true);

		return false;
	}

	public long GetHp()
    {
		return m_lHp;
	}

	public long GetScore()
    {
		return m_lScore;
	}

	public bool IsStarType()
    {
		return m_aiType == AiType.Star;
	}

    private void OnTriggerEnter(Collider other)
    {
		if (other.transform.gameObject.layer == 11)
        {
			AiCreateMgr.Instance.ClearAiAddScore();
		}
	}

	#endregion
}
