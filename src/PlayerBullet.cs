/*
 * Bullet that flies along its yaw through a CharacterController. Each frame it probes three short
 * rays to hit enemies and to bounce off enemies and walls, and it pays out rewards when a hit
 * kills. SetModel picks the look from the level and restarts a 10-second lifetime; SetAtk sets the
 * damage used for experience and hit points.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerBullet : MonoBehaviour
{
    #region public parameter

    public List<GameObject> m_lstModels;
    public GameObject m_addSpeedEff;

    #endregion

    #region private parameter

    private float m_fSpeed = 35;
	private long m_lAtk = 1;

	private float m_fTime;

	private GameObject m_dirObj;

	private CharacterController m_characterController;

    #endregion

    #region private function

    void Start()
	{
		m_dirObj = new GameObject("DirObj");
		m_dirObj.transform.SetParent(transform);

		m_characterController = GetComponent<CharacterController>();
	}

	void Update()
	{
        if (GlobalMgr.Instance.pStopGame)
        {
			return;
        }

		m_fTime += Time.deltaTime;

		// Expiry deactivates the object, but the rest of this frame still runs.
		if (m_fTime >= 10f)
        {
			gameObject.SetActive(false);
		}

		Vector3 r = transform.eulerAngles;
		transform.eulerAngles = new Vector3(0, r.y, 0);

		float fSpeed = m_fSpeed;

		if (GlobalMgr.Instance.pFireRate)
        {
			// While the global fire-rate flag is on, speed rises from 35 to 52.5 and the speed
			// effect shows.
			fSpeed = fSpeed * 1.5f;
			m_addSpeedEff.SetActive(true);
		}
        else
        {
			m_addSpeedEff.SetActive(false);
		}

		Vector3 move = transform.rotation * new Vector3(0, 0, fSpeed * Time.deltaTime);
		m_characterController.Move(move);

		// Height is pinned at 0.5 after each move, which is also where the probe rays start.
		transform.position = new Vector3(transform.position.x, 0.5f, transform.position.z);

		// 检测子弹三个方向
		Vector3 v1 = transform.eulerAngles;
		Vector3 v2 = transform.eulerAngles + new Vector3(0, 45, 0);
		Vector3 v3 = transform.eulerAngles - new Vector3(0, 45, 0);

		List<Vector3> dirs = new List<Vector3>();
		dirs.Add((Quaternion.Euler(v1) * Vector3.forward));
		dirs.Add((Quaternion.Euler(v2) * Vector3.forward));
		dirs.Add((Quaternion.Euler(v3) * Vector3.forward));

		GameObject aiObj = ReboundLogic("AI", dirs.ToArray(), 0.6f);

		if (aiObj != null)
        {
			// Experience is granted for every enemy hit, whether it kills or not.
			GlobalMgr.Instance.AddExp(m_lAtk);

			Ai ai = aiObj.GetComponent<Ai>();

			if (ai.SubHp(m_lAtk))
			{
				SEHAudioManager.Instance.PlayAudio("Hit", false, true, AudioType.Sound);

				if (ai.IsStarType())
                {
					PlayerData.Instance.pDiamond++;
				}
				else
                {
					PlayerData.Instance.pMoney += ai.GetScore();
				}

				AiCreateMgr.Instance.DestoryAi(ai);
			}
			else
            {
				EffectCreateMgr.Instance.CreateEffObj("ES_hit_no_die", transform.position);
			}
		}

		ReboundLogic("Wall", dirs.ToArray(), 0.6f);
	}

	/// <summary>
	/// Casts each direction in order, up to _dis, on the named layer. The first element returned by
	/// the first ray that hits anything reflects the heading the same way IceBall does, and that
	/// object is returned. Null means nothing was within reach.
	/// </summary>
	private GameObject ReboundLogic(string _layerName, Vector3[] _dir, float _dis = 0.8f)
    {
		for (int i = 0; i < _dir.Length; i++)
        {
			Ray ray = new Ray(transform.position, _dir[i]);

			RaycastHit[] hit = Physics.RaycastAll(ray, _dis, LayerMask.GetMask(_layerName));

			foreach (RaycastHit item in hit)
			{
				m_dirObj.transform.forward = item.normal;

				float f1 = 360 - transform.eulerAngles.y;
				float f2 = 180 - transform.eulerAngles.y;

				if (Mathf.RoundToInt(m_dirObj.transform.eulerAngles.y) == 90)
				{
					transform.rotation = Quaternion.Euler(0, f1, 0);
				}
				else if (Mathf.RoundToInt(m_dirObj.transform.eulerAngles.y) > 180)
				{
					transform.rotation = Quaternion.Euler(0, f1, 0);
				}
				else
				{
					transform.rotation = Quaternion.Euler(0, f2, 0);
				}

				return item.transform.gameObject;
			}
		}

		return null;
	}

	public void SetAtk(long _atk)
	{
		m_lAtk = _atk;
	}

    public void SetModel(int _level)
    {
		// _level must be at least 1 and the list must hold the indexed model. Models cycle every
		// five levels, so level 1 and level 6 both use index 0.
		int iModel = (_level - 1) % 5;

		for (int i = 0; i < m_lstModels.Count; i++)
        {
			m_lstModels[i].SetActive(false);
        }

		m_lstModels[iModel].SetActive(true);

		m_fTime = 0;
    }

    private void OnTriggerEnter(Collider other)
    {
		if (other.gameObject.layer == 11)
		{
			// On layer 11 the bullet is removed only when its yaw lies strictly between 90 and
			// 270, that is, while its heading has a negative z part.
			if (transform.eulerAngles.y > 90 && transform.eulerAngles.y < 270)
			{
				gameObject.SetActive(false);
			}
		}
		else if (other.gameObject.layer == 12)
        {
			gameObject.SetActive(false);
		}
	}

	private void OnCollisionEnter(Collision collision)
	{
		
	}

	#endregion
}
