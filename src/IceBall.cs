/*
 * Moves a ball forward at 25 units per second through its CharacterController and bounces it off
 * walls it touches on layer 10.
 */
using UnityEngine;

public class IceBall : MonoBehaviour
{
	
	#region private parameter

	private GameObject m_dirObj;
	private CharacterController m_controller;

	private float m_fSpeed = 25;

	#endregion

	#region private function

	void Start()
	{
		m_dirObj = new GameObject("DirObj");
		m_dirObj.transform.SetParent(transform);

		m_controller = transform.GetComponent<CharacterController>();
	}

	void Update()
	{
		Vector3 move = transform.rotation * new Vector3(0, 0, m_fSpeed * Time.deltaTime);
		m_controller.Move(move);
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.layer == 10)
		{
			Ray ray = new Ray(transform.position, transform.forward);

			RaycastHit hit;

			// The wall normal found along the heading sets the yaw of the child DirObj. A normal
			// yaw of 90, or of more than 180, maps heading y to 360 - y, which flips the x part of
			// travel; any other yaw maps it to 180 - y, which flips z. Example: heading 30 against
			// a normal yaw of 270 becomes 330.
			if (Physics.Raycast(ray, out hit, float.MaxValue, LayerMask.GetMask("Wall")))
			{
				m_dirObj.transform.forward = hit.normal;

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
			}
		}
	}

	#endregion
}
