/*
 * Offers the offline-earnings reward. Show pauses the game and prices the reward from the time
 * since the last claim; each of three buttons pays it at a different multiple, resets the offline
 * timestamp, saves and closes. Hide unpauses and runs a one-shot callback set through
 * SetHideCallBack.
 */
using UnityEngine;
using UnityEngine.UI;
public class OffLinePanel : UIBase
{
    UIButton m_btnReturn;
    UIButton m_btnGet2;
    UIButton m_btnGet3;
    Text m_textMoney;
    long m_lMoney;

    public delegate void CallBack();
    CallBack m_hideCallBack;
    public override void Init()
    {
        base.Init();
        m_btnReturn = transform.Find("BG1/BtnReturn").gameObject.AddComponent<UIButton>();
        m_btnReturn.OnBindEventClick(ClickBtn);
        m_btnGet2 = transform.Find("BG1/BtnGet2").gameObject.AddComponent<UIButton>();
        m_btnGet2.OnBindEventClick(ClickBtn);
        m_btnGet3 = transform.Find("BG1/BtnGet3").gameObject.AddComponent<UIButton>();
        m_btnGet3.OnBindEventClick(ClickBtn);

        m_textMoney = transform.Find("BG1/TextMoney").GetComponent<Text>();
    }

    public override void Show()
    {
        base.Show();

        GlobalMgr.Instance.pStopGame = true;

        // Minutes since pOffLineTime, clamped to 1..60; integer division makes 59 s give 0, which
        // then becomes 1. Example: 600 s is 10 minutes, and with GradingGetFighting() = 3 the
        // reward is 3 * 500 * 10 = 15000.
        long lSec = PlayerData.GetTimeStamp(true) - PlayerData.Instance.pOffLineTime;
        long lMin = lSec / 60;
        if (lMin <= 1)
        {
            lMin = 1;
        }
        if(lMin >= 60)
        {
            lMin = 60;
        }
        m_lMoney = GlobalMgr.Instance.GradingGetFighting() * 500 * lMin;
        m_textMoney.text = Formula.GetStringMoney(m_lMoney);

        // The triple-reward button is visible only when IsShowAdvBtn returns 1.
        if(SystemCaller.Instance.IsShowAdvBtn()==1)
        {
            m_btnGet3.gameObject.SetActive(true);
        }
        else
        {
            m_btnGet3.gameObject.SetActive(false);
        }
    }
    public override void Hide()
    {
        base.Hide();
        GlobalMgr.Instance.pStopGame = false;

        if (m_hideCallBack != null)
        {
            m_hideCallBack();
            // Cleared after the call, so each callback runs once.
            m_hideCallBack = null;
        }
    }

    void ClickBtn(GameObject _obj)
    {
        if (m_btnReturn.gameObject == _obj)
        {
            // Single reward; resetting pOffLineTime to now before saving makes the next offline
            // reward count from this claim.
            PlayerData.Instance.pMoney += m_lMoney;
            PlayerData.Instance.pOffLineTime = PlayerData.GetTimeStamp(true);
            PlayerData.Instance.Save();
            Hide();

            SEHAudioManager.Instance.PlayAudio("Award", false, true, AudioType.Sound);
        }
        else if (m_btnGet2.gameObject == _obj)
        {
            // The double reward costs 6 diamonds; with fewer, a tip is shown and nothing changes.
            if (PlayerData.Instance.pDiamond >= 6)
            {
                PlayerData.Instance.pDiamond -= 6;
                PlayerData.Instance.pMoney += m_lMoney * 2;
                PlayerData.Instance.pOffLineTime = PlayerData.GetTimeStamp(true);
                PlayerData.Instance.Save();
                Hide();

                SEHAudioManager.Instance.PlayAudio("Award", false, true, AudioType.Sound);
            }
            else
            {
                (UIManage.Instance.GetPanel("TipPanel") as TipPanel).ShowSetText("星星不足！");
            }
        }
        else if (m_btnGet3.gameObject == _obj)
        {
            // With ad callbacks enabled, the ad with id "1004" is requested and payment waits for
            // AdvCallBack; otherwise the triple reward is granted at once.
            if(SystemCaller.Instance.IsAdvCallBack() == 1)
            {
                SystemCaller.Instance.ShowAdvCallBack("1004");
            }
            else
            {
                AdvCallBack();
            }
        }
    }

    public void AdvCallBack()
    {
        PlayerData.Instance.pMoney += m_lMoney * 3;
        PlayerData.Instance.pOffLineTime = PlayerData.GetTimeStamp(true);
        PlayerData.Instance.Save();
        Hide();

        SEHAudioManager.Instance.PlayAudio("Award", false, true, AudioType.Sound);
    }

    public void SetHideCallBack(CallBack _cb)
    {
        m_hideCallBack = _cb;
    }
    void Update()
    {
    }
}
