using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The saved game, kept in PlayerPrefs under the property names. The fighters are saved as the
/// level in each slot (0 for an empty slot), a comma-separated list for each slot kind.
/// </summary>
public class PlayerData : SingletonNoMono<PlayerData>
{
    #region private parameter

    private long m_lMoney;
    private int m_iDiamond;
    private long m_lOffLineTime;
    private int m_iShowSignIn;
    private int m_iLogin;
    private int m_iGuideFinish;
    private int m_iGuide;
    private int m_iGuideGetMoney;
    private int m_iGuideUFO;
    private long m_lSaveGetMoney;
    private int m_iUnlockPlaneLevel;
    private int m_iBuyPlaneCount;
    private int m_iGrading;
    private long m_lExp;

    private List<int> m_lstAtkPos = new List<int>();
    private List<int> m_lstAwaitPos = new List<int>();

    /// <summary>
    /// Key of the last day the game started on, as yyyy-MM-dd.
    /// </summary>
    private const string m_strZeroDateKey = "ZeroDate";

    #endregion

    #region property

    public long pMoney { get { return m_lMoney; } set { m_lMoney = value; } }
    public int pDiamond { get { return m_iDiamond; } set { m_iDiamond = value; } }
    /// <summary>
    /// Seconds since 1970 when the offline reward was last paid.
    /// </summary>
    public long pOffLineTime { get { return m_lOffLineTime; } set { m_lOffLineTime = value; } }
    public int pShowSignIn { get { return m_iShowSignIn; } set { m_iShowSignIn = value; } }
    /// <summary>
    /// Index of the last sign-in day claimed, -1 for none.
    /// </summary>
    public int pLogin { get { return m_iLogin; } set { m_iLogin = value; } }
    /// <summary>
    /// 1 while the tutorial runs, 0 once it is finished.
    /// </summary>
    public int pGuideFinish { get { return m_iGuideFinish; } set { m_iGuideFinish = value; } }
    public int pGuide { get { return m_iGuide; } set { m_iGuide = value; } }
    public int pGuideGetMoney { get { return m_iGuideGetMoney; } set { m_iGuideGetMoney = value; } }
    public int pGuideUFO { get { return m_iGuideUFO; } set { m_iGuideUFO = value; } }
    /// <summary>
    /// Stored income from enemies that reached the base, paid out by GetMoneyPanel.
    /// </summary>
    public long pSaveGetMoney { get { return m_lSaveGetMoney; } set { m_lSaveGetMoney = value; } }
    public int pUnlockPlaneLevel { get { return m_iUnlockPlaneLevel; } set { m_iUnlockPlaneLevel = value; } }
    public int pBuyPlaneCount { get { return m_iBuyPlaneCount; } set { m_iBuyPlaneCount = value; } }
    public int pGrading { get { return m_iGrading; } set { m_iGrading = value; } }
    public long pExp { get { return m_lExp; } set { m_lExp = value; } }

    #endregion

    #region public function

    /// <summary>
    /// Reads the save; a missing key takes the value of a new game.
    /// </summary>
    public void Load()
    {
        m_lMoney = GetLong("pMoney", 500);
        m_iDiamond = PlayerPrefs.GetInt("pDiamond", 0);
        m_lOffLineTime = GetLong("pOffLineTime", GetTimeStamp(true));
        m_iShowSignIn = PlayerPrefs.GetInt("pShowSignIn", 0);
        m_iLogin = PlayerPrefs.GetInt("pLogin", -1);
        m_iGuideFinish = PlayerPrefs.GetInt("pGuideFinish", 1);
        m_iGuide = PlayerPrefs.GetInt("pGuide", 0);
        m_iGuideGetMoney = PlayerPrefs.GetInt("pGuideGetMoney", 1);
        m_iGuideUFO = PlayerPrefs.GetInt("pGuideUFO", 1);
        m_lSaveGetMoney = GetLong("pSaveGetMoney", 0);
        m_iUnlockPlaneLevel = PlayerPrefs.GetInt("pUnlockPlaneLevel", 1);
        m_iBuyPlaneCount = PlayerPrefs.GetInt("pBuyPlaneCount", 0);
        m_iGrading = PlayerPrefs.GetInt("pGrading", 0);
        m_lExp = GetLong("pExp", 0);

        m_lstAtkPos = GetList("AtkPos");
        m_lstAwaitPos = GetList("AwaitPos");
    }

    public void Save()
    {
        PlayerPrefs.SetString("pMoney", m_lMoney.ToString());
        PlayerPrefs.SetInt("pDiamond", m_iDiamond);
        PlayerPrefs.SetString("pOffLineTime", m_lOffLineTime.ToString());
        PlayerPrefs.SetInt("pShowSignIn", m_iShowSignIn);
        PlayerPrefs.SetInt("pLogin", m_iLogin);
        PlayerPrefs.SetInt("pGuideFinish", m_iGuideFinish);
        PlayerPrefs.SetInt("pGuide", m_iGuide);
        PlayerPrefs.SetInt("pGuideGetMoney", m_iGuideGetMoney);
        PlayerPrefs.SetInt("pGuideUFO", m_iGuideUFO);
        PlayerPrefs.SetString("pSaveGetMoney", m_lSaveGetMoney.ToString());
        PlayerPrefs.SetInt("pUnlockPlaneLevel", m_iUnlockPlaneLevel);
        PlayerPrefs.SetInt("pBuyPlaneCount", m_iBuyPlaneCount);
        PlayerPrefs.SetInt("pGrading", m_iGrading);
        PlayerPrefs.SetString("pExp", m_lExp.ToString());

        PlayerPrefs.SetString("AtkPos", string.Join(",", m_lstAtkPos));
        PlayerPrefs.SetString("AwaitPos", string.Join(",", m_lstAwaitPos));
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Time since 1970 (UTC) in seconds, or in milliseconds when _bSeconds is false.
    /// </summary>
    public static long GetTimeStamp(bool _bSeconds)
    {
        DateTimeOffset now = DateTimeOffset.UtcNow;
        return _bSeconds ? now.ToUnixTimeSeconds() : now.ToUnixTimeMilliseconds();
    }

    /// <summary>
    /// True on the first start of a new day, which is then saved as the last day. Once all seven
    /// sign-in days are claimed, the new day starts the table again.
    /// </summary>
    public bool ZeroUpdateData()
    {
        string strToday = DateTime.Now.ToString("yyyy-MM-dd");
        if (PlayerPrefs.GetString(m_strZeroDateKey) == strToday)
        {
            return false;
        }

        PlayerPrefs.SetString(m_strZeroDateKey, strToday);
        if (m_iLogin >= 6)
        {
            m_iLogin = -1;
        }
        Save();
        return true;
    }

    public List<int> GetAtkPos()
    {
        return m_lstAtkPos;
    }

    public List<int> GetAwaitPos()
    {
        return m_lstAwaitPos;
    }

    public void SetAtkPos(int _posID, int _level)
    {
        SetPos(m_lstAtkPos, _posID, _level);
    }

    public void SetAwaitPos(int _posID, int _level)
    {
        SetPos(m_lstAwaitPos, _posID, _level);
    }

    public void ResetAtkPos()
    {
        PlayerPrefs.DeleteKey("AtkPos");
    }

    public void ResetAwaitPos()
    {
        PlayerPrefs.DeleteKey("AwaitPos");
    }

    public void ResetLstAtkPos()
    {
        m_lstAtkPos.Clear();
    }

    public void ResetLstAwaitPos()
    {
        m_lstAwaitPos.Clear();
    }

    #endregion

    #region private function

    private long GetLong(string _key, long _default)
    {
        long lValue;
        return long.TryParse(PlayerPrefs.GetString(_key), out lValue) ? lValue : _default;
    }

    private List<int> GetList(string _key)
    {
        List<int> lst = new List<int>();
        foreach (string str in PlayerPrefs.GetString(_key).Split(',', StringSplitOptions.RemoveEmptyEntries))
        {
            lst.Add(int.Parse(str));
        }
        return lst;
    }

    /// <summary>
    /// Grows the list with empty slots up to _posID before setting the level.
    /// </summary>
    private void SetPos(List<int> _lst, int _posID, int _level)
    {
        while (_lst.Count <= _posID)
        {
            _lst.Add(0);
        }
        _lst[_posID] = _level;
    }

    #endregion
}
