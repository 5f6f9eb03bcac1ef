using UnityEngine;

/// <summary>
/// Global game state that is not saved: the pause and boost flags, and the rank (grading) rules
/// built on Formula and PlayerData.pGrading.
/// </summary>
public class GlobalMgr : SingletonNoMono<GlobalMgr>
{
    #region private parameter

    private bool m_bStopGame;
    private bool m_bFireRate;
    private bool m_bAutoCompound;
    private bool m_bSubAttack;

    /// <summary>
    /// Rank names for ranks 0 to 11; a rank past the last keeps the last name.
    /// </summary>
    private string[] m_strAryGradingNames = { "列兵", "上等兵", "下士", "中士", "上士", "少尉", "中尉", "上尉", "少校", "中校", "上校", "大校" };

    #endregion

    #region property

    /// <summary>
    /// True while a panel or the tutorial pauses combat, spawning and the boost countdowns.
    /// </summary>
    public bool pStopGame { get { return m_bStopGame; } set { m_bStopGame = value; } }
    public bool pFireRate { get { return m_bFireRate; } set { m_bFireRate = value; } }
    public bool pAutoCompound { get { return m_bAutoCompound; } set { m_bAutoCompound = value; } }
    /// <summary>
    /// True while a UFO lives; every shot then does half damage.
    /// </summary>
    public bool pSubAttack { get { return m_bSubAttack; } set { m_bSubAttack = value; } }

    #endregion

    #region public function

    /// <summary>
    /// Experience needed for the next rank: 100 at rank 0, doubled each rank.
    /// </summary>
    public long GetNeedExp()
    {
        return Formula.Calculate(PlayerData.Instance.pGrading, 100, 2, 0);
    }

    /// <summary>
    /// Adds experience, never past what the next rank needs.
    /// </summary>
    public void AddExp(long _exp)
    {
        PlayerData.Instance.pExp = System.Math.Min(PlayerData.Instance.pExp + _exp, GetNeedExp());
    }

    public bool EnoughExp()
    {
        return PlayerData.Instance.pExp >= GetNeedExp();
    }

    public double GetExpProgress()
    {
        return (double)PlayerData.Instance.pExp / GetNeedExp();
    }

    /// <summary>
    /// Recommended fighting power of the current rank: 4 at rank 0, doubled each rank.
    /// </summary>
    public long GradingGetFighting()
    {
        return Formula.Calculate(PlayerData.Instance.pGrading, 4, 2, 0);
    }

    public string GradingGetName()
    {
        int iGrading = System.Math.Min(PlayerData.Instance.pGrading, m_strAryGradingNames.Length - 1);
        return m_strAryGradingNames[iGrading];
    }

    #endregion
}
