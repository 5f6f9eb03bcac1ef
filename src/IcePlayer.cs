/*
 * Slides a character on ice. SetDir supplies a wanted direction and marks movement for one frame.
 * Logic, run each Update, turns the model toward that direction and updates m_curDirMove, a
 * per-frame displacement that builds up, is capped, steers slowly, and decays once input stops.
 * Logic clears the move flag after moving, so callers must call SetDir every frame to keep
 * accelerating.
 */
using UnityEngine;

public class IcePlayer : MonoBehaviour
{

    #region protected parameter

    protected float m_fMoveSpeed = 10;
    protected float m_fAddSpeed = 0.15f;

    #endregion

    #region private parameter

    private CharacterController m_controller;
	private Vector3 m_dir;
	private bool m_bIsMove;

	private GameObject m_model;

	private Vector3 m_curDirMove;
    #endregion

    #region private function

    void Start()
	{
		Init();
	}

    protected void Init()
    {
		m_controller = transform.GetComponent<CharacterController>();

		m_model = transform.Find("Model").gameObject;

		m_bIsMove = false;
	}

	void Update()
    {
		Logic();
	}

	protected void Logic()
    {
		// 每一帧中转向
		if (Vector3.Distance(m_dir, Vector3.zero) != 0)
		{
			m_model.transform.rotation = Quaternion.Lerp(m_model.transform.rotation, Quaternion.LookRotation(m_dir), Time.deltaTime * 8);
		}

		if (m_bIsMove)
		{
			m_curDirMove += m_dir.normalized * m_fAddSpeed * Time.deltaTime;

			// Each axis is capped at the full-speed step for this frame; at speed 10 and a 0.02 s
			// frame that cap is 0.2.
			float f = m_fMoveSpeed * Time.deltaTime;

			if (m_curDirMove.x >= f)
			{
				m_curDirMove.x = f;
			}
			if (m_curDirMove.x <= -f)
			{
				m_curDirMove.x = -f;
			}

			if (m_curDirMove.z >= f)
			{
				m_curDirMove.z = f;
			}
			if (m_curDirMove.z <= -f)
			{
				m_curDirMove.z = -f;
			}

			Vector3 dirNormal = m_dir.normalized;

			f = 0.04f;
			if (dirNormal.x > m_curDirMove.normalized.x)
			{
				m_curDirMove.x += f * Time.deltaTime;
			}
			else if (dirNormal.x < m_curDirMove.normalized.x)
			{
				m_curDirMove.x -= f * Time.deltaTime;
			}

			if (dirNormal.z > m_curDirMove.normalized.z)
			{
				m_curDirMove.z += f * Time.deltaTime;
			}
			else if (dirNormal.z < m_curDirMove.normalized.z)
			{
				m_curDirMove.z -= f * Time.deltaTime;
			}
		}
		else
		{
			// With no input the drift shrinks by 0.1 per second along its own direction; a zero
			// drift stays zero.
			m_curDirMove -= m_curDirMove.normalized * 0.1f * Time.deltaTime;
		}

		m_controller.Move(m_curDirMove);

		m_bIsMove = false;
	}

	public void SetDir(Vector2 _dir)
    {
		// Input x is mirrored, so (1, 0) becomes (-1, 0, 0).
		m_dir = new Vector3(-_dir.x, 0, _dir.y);
		m_bIsMove = true;
	}

	public void SetDir(Vector3 _dir)
    {
		m_dir = _dir;
		m_bIsMove = true;
	}

	private void OnControllerColliderHit(ControllerColliderHit hit)
    {
		if (hit.gameObject.layer == 10)
		{

		}
    }

    #endregion

}
