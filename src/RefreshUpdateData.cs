using UnityEngine;

/// <summary>
/// Counts down the ad-paid boosts. Each lasts 120 s of unpaused play; its GlobalMgr flag goes off
/// when its time runs out. Created once by LoadGame and kept across scene loads.
/// </summary>
public class RefreshUpdateData : MonoBehaviour
{
    #region private parameter

    private static RefreshUpdateData mInstance = null;

    private float m_fBoostTime = 120f;
    private float m_fFireRateTime;
    private float m_fAutoCompoundTime;

    #endregion

    #region public function

    public static RefreshUpdateData Instance
    {
        get
        {
            return mInstance;
        }
    }

    public void OpenFireRate()
    {
        m_fFireRateTime = m_fBoostTime;
        GlobalMgr.Instance.pFireRate = true;
    }

    public void OpenAutoCompound()
    {
        m_fAutoCompoundTime = m_fBoostTime;
        GlobalMgr.Instance.pAutoCompound = true;
    }

    /// <summary>
    /// Seconds of the fire-rate boost left.
    /// </summary>
    public float GetFireRateTime()
    {
        return m_fFireRateTime;
    }

    /// <summary>
    /// Seconds of the auto-merge boost left.
    /// </summary>
    public float GetAutoCompoundTime()
    {
        return m_fAutoCompoundTime;
    }

    #endregion

    #region private function

    private void Awake()
    {
        mInstance = this;
        DontDestroyOnLoad(gameObject);
    }

    private void Update()
    {
        if (GlobalMgr.Instance.pStopGame)
        {
            return;
        }

        m_fFireRateTime = Mathf.Max(0, m_fFireRateTime - Time.deltaTime);
        m_fAutoCompoundTime = Mathf.Max(0, m_fAutoCompoundTime - Time.deltaTime);
        GlobalMgr.Instance.pFireRate = m_fFireRateTime > 0;
        GlobalMgr.Instance.pAutoCompound = m_fAutoCompoundTime > 0;
    }

    #endregion
}
