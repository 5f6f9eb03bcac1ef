/*
 * Controls one fighter piece through four states. Init places it in a slot with a level and
 * computes its attack; InitAwait and InitAtk move it to a waiting or attacking slot but keep its
 * level and attack. Update plays a 0.4-second spawn animation, lifts the model while dragged and
 * glides back to m_initPos when resetting. Unless the game is stopped, it also aims and fires in
 * Attack or walks to a target in Move. Drag callbacks toggle these flags, and OnDragEnd hands the
 * piece to PlayerCreateMgr.CheckCompound as a coroutine.
 */
using UnityEngine;

public class PlayerCompound : MonoBehaviour
{
	#region Status

	public enum Status
    {
		Await,
		Attack,
		Compound,
		Move,
    }

	#endregion

	#region private parameter

	private bool m_bCreateAnim;
	private float m_fCreateAnimTime;
	private Animator m_animator;

	private bool m_bDrag;
	private GameObject m_model;

	private Vector3 m_initPos;
	private int m_iCurPosID;
	private int m_iCurLevel;
	private bool m_bResetPos;
	private bool m_bOnDragStart;

	private Status m_status;

	private Vector3 m_moveTargetPos;

	private bool m_bMoveArrive;

	private float m_fCurAtkSpeed;
	private long m_lAtk;

	private GameObject m_subAttackEff;
	private bool m_bSubAttack;

	#endregion

	#region public function

	public void Init(Vector3 _initPos, int _posID, int _level)
    {
		m_status = Status.Await;

		m_initPos = _initPos;
		m_iCurPosID = _posID;
		m_iCurLevel = _level;

		m_lAtk = Formula.Calculate(m_iCurLevel - 1, 8f, 2, 0);
		// The debuff state is captured here so that Update reacts only to later changes of the
		// global flag.
		m_bSubAttack = GlobalMgr.Instance.pSubAttack;
	}

	public void InitAwait(Vector3 _initPos, int _posID)
	{
		m_status = Status.Await;

		m_initPos = _initPos;
		m_iCurPosID = _posID;
		m_bSubAttack = GlobalMgr.Instance.pSubAttack;
	}

	public void InitAtk(Vector3 _initPos, int _posID)
	{
		m_status = Status.Attack;

		m_initPos = _initPos;
		m_iCurPosID = _posID;
		// Starts clear, so Update shows the debuff effect of a debuff that is already on.
		m_bSubAttack = false;
	}

	#endregion

	#region private function

	void Start()
	{
		m_animator = transform.GetComponent<Animator>();

		m_fCreateAnimTime = 0;

		m_bCreateAnim = true;

		m_model = transform.Find("Model").gameObject;

		m_bDrag = false;

		m_bResetPos = true;
	}

	void Update()
	{
		if (m_bCreateAnim)
		{
			m_fCreateAnimTime += Time.deltaTime;

			// After 0.4 s the Animator is disabled, so it stops writing the properties it animates
			// and the lerps below own the transform.
			if (m_fCreateAnimTime >= 0.4f)
			{
				m_animator.enabled = false;
				m_bCreateAnim = false;
			}
		}

		if (m_bDrag)
		{
			m_model.transform.localPosition = Vector3.Lerp(m_model.transform.localPosition, new Vector3(0, 0.5f, 0), Time.deltaTime * 15f);
		}
        else
        {
			m_model.transform.localPosition = Vector3.Lerp(m_model.transform.localPosition, Vector3.zero, Time.deltaTime * 5f);
		}

		if (m_bResetPos)
		{
			transform.position = Vector3.Lerp(transform.position, m_initPos, Time.deltaTime * 10f);
		}

        // The stop check comes after the visual lerps, so held and returning pieces still move
        // while the game is stopped.
        if (GlobalMgr.Instance.pStopGame)
        {
			return;
        }

		if (m_status == Status.Attack)
		{
			// The debuff effect is created lazily and toggled only when the global flag changes.
			if (m_bSubAttack != GlobalMgr.Instance.pSubAttack)
            {
				m_bSubAttack = GlobalMgr.Instance.pSubAttack;
				if (m_bSubAttack)
				{
					CreateSubAttackEff();
					m_subAttackEff.SetActive(true);
				}
				else
				{
					CreateSubAttackEff();
					m_subAttackEff.SetActive(false);
				}
			}	
		}
		else
		{
			if (m_subAttackEff != null)
            {
				m_subAttackEff.SetActive(false);
			}
		}

		switch (m_status)
        {
			case Status.Await:
				{
					transform.eulerAngles = Vector3.zero;
					transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one * 0.8f, Time.deltaTime * 10f);
				}
				break;

			case Status.Attack:
				{
					transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one, Time.deltaTime * 10f);

					if (!m_bDrag)
					{
						// Element 0 says whether the pointer is held over the hand-attack area and
						// element 1 is the world point, as SceneCreatePlayer sets them each frame.
						// Otherwise the piece turns toward the nearest enemy.
						object[] atkData = PlayerCreateMgr.Instance.GetHandAtkData();

						if ((bool)atkData[0])
                        {
							transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation((Vector3)atkData[1] - transform.position), Time.deltaTime * 5f);
						}
                        else
                        {
							Vector3 nearlyPos = AiCreateMgr.Instance.NearbyAi(transform.position);

							transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(nearlyPos - transform.position), Time.deltaTime * 5f);
						}
						

						// 发射子弹逻辑
						// 子弹无限
						float fAtkTime = Formula.Calculate(m_iCurLevel - 1, 1000f, 1, -12);
						fAtkTime = fAtkTime / 1000f;

						m_fCurAtkSpeed += Time.deltaTime;

						// The timer advances only while attacking and not dragged. It resets to 0
						// on each shot, so leftover frame time is dropped.
						if (m_fCurAtkSpeed >= fAtkTime)
						{
							long atkValue = m_lAtk;
							if (GlobalMgr.Instance.pSubAttack)
                            {
								// Halving uses integer division under the debuff: 5 becomes 2 and
								// 1 becomes 0.
								atkValue = atkValue / 2;
							}

							// The bullet spawns one unit ahead along the facing.
							BulletCreateMgr.Instance.CreateBullet(m_iCurLevel, transform.position + transform.rotation * new Vector3(0, 0, 1), transform.eulerAngles, atkValue);

							m_fCurAtkSpeed = 0;

							SEHAudioManager.Instance.PlayAudio("Biubiu", false, true, AudioType.Sound);
						}
					}
                    else
                    {
						transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.identity, Time.deltaTime * 5f);
					}
				}
				break;

			case Status.Move:
				{
					if (!m_bOnDragStart)
					{
						// The piece moves at 20 units per second, and only while the finger is not
						// holding it. Within 0.5 of the target it stops and raises the arrival
						// flag that GetMoveArrive reports.
						if (Vector3.Distance(transform.position, m_moveTargetPos) < 0.5f)
						{
							m_bMoveArrive = true;
						}
						else
						{
							Vector3 dir = (m_moveTargetPos - transform.position).normalized;

							transform.position += dir * 20f * Time.deltaTime;
						}
					}
				}
				break;

			case Status.Compound:
				break;
        }
	}

	public Status GetStatus()
    {
		return m_status;
	}

	public int GetPosID()
    {
		return m_iCurPosID;
    }

	public int GetLevel()
    {
		return m_iCurLevel;
	}

	public bool InOnDragStart()
    {
		return m_bOnDragStart;
    }

	public long GetAtk()
    {
		return m_lAtk;
	}

    void CreateSubAttackEff()
    {
        if (m_subAttackEff == null)
        {
			m_subAttackEff = Instantiate(Resources.Load("Prefabs/Effects/ES_debuff")) as GameObject;
			m_subAttackEff.transform.SetParent(transform);
			m_subAttackEff.transform.localPosition = Vector3.zero;
		}
    }

	public void SetMoveStatus(Vector3 _pos)
    {
		m_moveTargetPos = _pos;
		m_status = Status.Move;
		// Setting the drag flag lifts the model while it travels, and clearing reset stops the
		// glide back to the slot.
		m_bDrag = true;
		m_bResetPos = false;
		m_bMoveArrive = false;
	}

	public void ResetMoveStatus()
    {
		m_status = Status.Await;
		m_bDrag = false;
		m_bResetPos = true;
		m_bMoveArrive = false;
	}

	public void SetCompoundStatus(bool _isLeft)
    {
		m_status = Status.Compound;
		// The Animator stays enabled from here on, since the spawn timer that disables it is not
		// restarted.
		m_animator.enabled = true;
		m_bResetPos = false;
		m_bDrag = false;
		transform.eulerAngles = Vector3.zero;

		if (_isLeft)
        {
			m_animator.SetTrigger("L");
		}
        else
        {
			m_animator.SetTrigger("R");
		}
	}

	public bool GetMoveArrive()
    {
		return m_bMoveArrive;
	}

	public void OnDragStart()
	{
		m_bDrag = true;
		m_bResetPos = false;
		m_bOnDragStart = true;
	}

	public void OnDrag()
	{

	}

	public void OnDragEnd()
	{
		m_bDrag = false;
		m_bResetPos = true;
		m_bOnDragStart = false;

		StartCoroutine(PlayerCreateMgr.Instance.CheckCompound(this));
	}

    #endregion
}
