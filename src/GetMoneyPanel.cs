/*
 * Shows banked income, caps it and pays it into the player's money. Show pauses the game, caps
 * pSaveGetMoney at 200 times GlobalMgr's fighting value and chooses which collect button appears.
 * Hide resumes the game, and Update fills the progress bar with the banked amount relative to the
 * cap. AdvCallBack moves the bank into pMoney, zeroes it and saves. During the collect tutorial,
 * Show turns pGuideGetMoney 2 into 3, and collecting sets it back to 0.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;

public class GetMoneyPanel: UIBase
{
    private UIButton m_btnReturn;
    private UIButton m_btn;
    private UIButton m_btnFree;
    private Image m_progressImage;
    private Text m_textMoney;
    /// <summary>
    /// Cap on banked income. Show recomputes it, and Update divides by it.
    /// </summary>
    private long m_lMaxMoney = 100000;

    public override void Init()
    {
        base.Init();

        m_btnReturn = transform.Find("BG1/BtnReturn").gameObject.AddComponent<UIButton>();
        m_btnReturn.OnBindEventClick(ClickBtn);

        m_btn = transform.Find("BG1/Btn").gameObject.AddComponent<UIButton>();
        m_btn.OnBindEventClick(ClickBtn);

        m_btnFree = transform.Find("BG1/BtnFree").gameObject.AddComponent<UIButton>();
        m_btnFree.OnBindEventClick(ClickBtn);

        m_textMoney = transform.Find("BG1/TextMoney").GetComponent<Text>();
        m_progressImage = transform.Find("BG1/Progress").GetComponent<Image>();
    }

    public void ClickBtn(GameObject _obj)
    {
        if(m_btnReturn.gameObject == _obj)
        {
            Hide();
            // At tutorial state 3, closing also pays out and ends the collect tutorial.
            if (PlayerData.Instance.pGuideGetMoney == 3)
            {
                AdvCallBack();
                UIManage.Instance.GetPanel("GuidePanel").Hide();
                PlayerData.Instance.pGuideGetMoney = 0;
                SEHAudioManager.Instance.PlayAudio("Award", false, true, AudioType.Sound);
            }
        }
        else if(m_btn.gameObject == _obj)
        {
            // When IsAdvCallBack returns 1, payout goes through ShowAdvCallBack with id 1003
            // instead of running here.
            if (SingletonNoMono<SystemCaller>.Instance.IsAdvCallBack() == 1)
            {
                SingletonNoMono<SystemCaller>.Instance.ShowAdvCallBack("1003");
            }
            else
            {
                AdvCallBack();
            }
        }
        else if (m_btnFree.gameObject == _obj)
        {
            AdvCallBack();
            UIManage.Instance.GetPanel("GuidePanel").Hide();
            PlayerData.Instance.pGuideGetMoney = 0;
            SEHAudioManager.Instance.PlayAudio("Award", false, true, AudioType.Sound);
        }
    }

    public void AdvCallBack()
    {
        Hide();
        PlayerData.Instance.pMoney += PlayerData.Instance.pSaveGetMoney;
        PlayerData.Instance.pSaveGetMoney = 0;
        PlayerData.Instance.Save();
        SEHAudioManager.Instance.PlayAudio("Award", false, true, AudioType.Sound);
    }

    public override void Show()
    {
        base.Show();

        GlobalMgr.Instance.pStopGame = true;
        m_lMaxMoney = GlobalMgr.Instance.GradingGetFighting() * 200;
        // A fighting value of 500 gives a cap of 100000; a bank of 120000 is reduced to 100000.
        if (PlayerData.Instance.pSaveGetMoney >= m_lMaxMoney)
        {
            PlayerData.Instance.pSaveGetMoney = m_lMaxMoney;
        }
        m_textMoney.text = "$" + Formula.GetStringMoney(PlayerData.Instance.pSaveGetMoney, 1000d);

        m_btn.gameObject.SetActive(true);
        m_btnFree.gameObject.SetActive(false);
        if (SingletonNoMono<SystemCaller>.Instance.IsShowAdvBtn() == 1)
        {
            m_btn.gameObject.SetActive(true);
            m_btnFree.gameObject.SetActive(false);
        }
        else
        {
            m_btn.gameObject.SetActive(false);
            m_btnFree.gameObject.SetActive(true);
        }

        // At tutorial state 2, the free button is forced on whatever IsShowAdvBtn returned.
        if (PlayerData.Instance.pGuideGetMoney == 2)
        {
            m_btn.gameObject.SetActive(false);
            m_btnFree.gameObject.SetActive(true);
            PlayerData.Instance.pGuideGetMoney = 3;
        }
    }

    public override void Hide()
    {
        base.Hide();
        GlobalMgr.Instance.pStopGame = false;
    }

    private void Update()
    {
        // Casting to double avoids integer division; 50000 of 100000 fills half the bar.
        m_progressImage.fillAmount = (float)((double)PlayerData.Instance.pSaveGetMoney / m_lMaxMoney);
    }
}
