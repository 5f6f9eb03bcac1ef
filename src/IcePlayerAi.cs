/*
 * Chases m_target with the ice movement, capping speed at 6 and feeding the flattened offset to
 * SetDir each frame before Logic runs.
 */
using UnityEngine;

public class IcePlayerAi : IcePlayer
{
    #region public paremeter

    public Transform m_target;

    #endregion

    #region private function

    void Start()
    {
		m_fMoveSpeed = 6;
		Init();
    }

    void Update()
    {
        Vector3 dir = m_target.position - transform.position;
		dir.y = 0;
		SetDir(dir);

		Logic();
    }

    #endregion
}
