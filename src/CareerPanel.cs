/*
 * Rank screen: shows money, diamonds, total attack, experience progress and the rank icon, and
 * lets the player raise or lower PlayerData.pGrading. Raising opens a reward popup where the new
 * rank's diamond award is taken once or, through an ad request, doubled. The rank icon opens a
 * popup comparing current with required attack and offering upgrade, ad-gated rank-down and close.
 * Ad results return through UICommunicator, which calls AdvDownLevel or AdvUpgradeAward, and
 * Update polls PlayerData each frame to refresh the bar, icon and button visibility.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CareerPanel : UIBase
{
    private Transform m_model3dParent;

    private int[] m_iAryExps = { 100, 100, 100, 100, 100, 200 };
    private int[] m_iAryTotalAtks = { 100, 100, 100, 100, 100, 200 };
    private int[] m_iAryRecommend = { 100, 100, 100, 100, 100, 200 };
    private float[] m_fAryAtks = { 10, 10, 10, 10 };
    private float[] m_fArySales = { 10, 10, 10, 10 };

    /// <summary>
    /// Reward popup opened by each upgrade, holding the old and new rank icons and the diamond
    /// award.
    /// </summary>
    private GameObject m_upLevelParent;
    private UIButton m_btnGet;
    private UIButton m_btnDoubleGet;
    private RawImage m_gradingNameImage;
    private RawImage m_gradingIconCutImage;
    private RawImage m_gradingIconNextImage;
    private Text m_textAwardDiamond;

    /// <summary>
    /// Popup opened from the rank icon, with upgrade, ad-gated rank-down and close buttons and the
    /// current versus required attack.
    /// </summary>
    private GameObject m_upLevelSureParent;
    private UIButton m_btnUp;
    private UIButton m_btnDown;
    private UIButton m_btnReturn1;
    private Text m_recAtkText;
    private Text m_curAtkText;

    private UIButton m_btnReturn;
    private UIButton m_btnUpgrade;
    private UIButton m_btnIcon;
    private RawImage m_iconImage;

    private RawImage m_mechaImage;//机甲


    private Image m_imageProgress;
    private Text m_textMoney;
    private Text m_textDiamond;
    private Text m_textTotalAtk;
    private Text m_textGrading;
    private Text m_textAtk;
    private Text m_textSale;
    /// <summary>
    /// Rank last drawn by Update; the -1 set in Init makes the first Update load the icon and name.
    /// </summary>
    private int m_iCurGrading;
    /// <summary>
    /// Finds children by fixed hierarchy paths and attaches a UIButton to each button, all routed
    /// to ClickBtn; a renamed or moved child makes Find return null and Init throw.
    /// </summary>
    public override void Init()
    {
        base.Init();
        m_model3dParent = transform.Find("3D/Model");

        m_btnReturn = transform.Find("BG1/BtnReturn").gameObject.AddComponent<UIButton>();
        m_btnReturn.OnBindEventClick(ClickBtn);
        m_btnUpgrade = transform.Find("BG1/BtnUpgrade").gameObject.AddComponent<UIButton>();
        m_btnUpgrade.OnBindEventClick(ClickBtn);
        m_btnIcon = transform.Find("BG1/BtnIcon").gameObject.AddComponent<UIButton>();
        m_btnIcon.OnBindEventClick(ClickBtn);

        m_textMoney = transform.Find("BG1/MoneyParent/Text").GetComponent<Text>();
        m_textDiamond = transform.Find("BG1/DiamondParent/Text").GetComponent<Text>();
        m_textTotalAtk = transform.Find("BG1/AttackParent/Text").GetComponent<Text>();
        m_textGrading = transform.Find("BG1/BtnIcon/Text").GetComponent<Text>();
        m_textAtk = transform.Find("BG1/BG3/TextAtk").GetComponent<Text>();
        m_textSale = transform.Find("BG1/BG3/TextSale").GetComponent<Text>();

        m_imageProgress = transform.Find("BG1/ProgressParent/Progress").GetComponent<Image>();

        m_upLevelParent = transform.Find("UpLevelParent").gameObject;
        m_btnGet = m_upLevelParent.transform.Find("BG/BtnGet").gameObject.AddComponent<UIButton>();
        m_btnGet.OnBindEventClick(ClickBtn);
        m_btnDoubleGet = m_upLevelParent.transform.Find("BG/BtnDoubleGet").gameObject.AddComponent<UIButton>();
        m_btnDoubleGet.OnBindEventClick(ClickBtn);
        m_gradingNameImage = m_upLevelParent.transform.Find("GradingNameImage").GetComponent<RawImage>();
        m_gradingIconCutImage = m_upLevelParent.transform.Find("GradingIconCutImage").GetComponent<RawImage>();
        m_gradingIconNextImage = m_upLevelParent.transform.Find("GradingIconNextImage").GetComponent<RawImage>();
        m_textAwardDiamond = m_upLevelParent.transform.Find("BG/Text3").GetComponent<Text>();

        m_upLevelSureParent = transform.Find("UpLevelSureParent").gameObject;
        m_btnUp = m_upLevelSureParent.transform.Find("BG/BtnUp").gameObject.AddComponent<UIButton>();
        m_btnUp.OnBindEventClick(ClickBtn);
        m_btnDown = m_upLevelSureParent.transform.Find("BG/BtnDown").gameObject.AddComponent<UIButton>();
        m_btnDown.OnBindEventClick(ClickBtn);
        m_btnReturn1 = m_upLevelSureParent.transform.Find("BG/BtnReturn").gameObject.AddComponent<UIButton>();
        m_btnReturn1.OnBindEventClick(ClickBtn);
        m_curAtkText = m_upLevelSureParent.transform.Find("BG/TextAtk1").GetComponent<Text>();
        m_recAtkText = m_upLevelSureParent.transform.Find("BG/TextAtk2").GetComponent<Text>();

        m_iCurGrading = -1;

        m_iconImage = m_btnIcon.transform.Find("Icon").GetComponent<RawImage>();

        m_mechaImage=transform.Find("BG1/BG2/MechaImage").GetComponent<RawImage>();
    }

    /// <summary>
    /// Closes both popups, pauses gameplay through pStopGame, and fills the money, diamond and
    /// total-attack texts once.
    /// </summary>
    public override void Show()
    {
        base.Show();

        m_upLevelSureParent.SetActive(false);
        m_upLevelParent.SetActive(false);
        GlobalMgr.Instance.pStopGame = true;
        m_textTotalAtk.text = "战力：" + Formula.GetStringMoney(PlayerCreateMgr.Instance.GetTotalAtkAndMaxAtk()[0], 1000f);
        m_textMoney.text = Formula.GetStringMoney(PlayerData.Instance.pMoney, 1000f);
        m_textDiamond.text = PlayerData.Instance.pDiamond.ToString();

        // The plane image follows the unlocked plane level, e.g. level 3 loads UIImage/feiji3.
        m_mechaImage.texture = Resources.Load<Texture2D>("UIImage/feiji" + PlayerData.Instance.pUnlockPlaneLevel);

        // While guide step 8 is pending, the guide panel points at the upgrade button; pressing it
        // advances the guide to step 9 in ClickBtn.
        if (PlayerData.Instance.pGuideFinish == 1 && PlayerData.Instance.pGuide == 8)
        {
            GuidePanel panel = (GuidePanel)UIManage.Instance.GetPanel("GuidePanel");
            panel.Show();
            panel.SetGuide8_2(m_btnUpgrade.gameObject);
        }

        // Double-reward and rank-down buttons appear only when SystemCaller enables ad buttons;
        // Update later hides rank-down again at rank 0.
        if (SingletonNoMono<SystemCaller>.Instance.IsShowAdvBtn()==1)
        {
            m_btnDoubleGet.gameObject.SetActive(true);
            m_btnDown.gameObject.SetActive(true);
        }
        else
        {
            m_btnDoubleGet.gameObject.SetActive(false);
            m_btnDown.gameObject.SetActive(false);
        }

    }
    public override void Hide()
    {
        base.Hide();
        GlobalMgr.Instance.pStopGame = false;
    }
    /// <summary>
    /// Single handler for every button, dispatching by comparing the clicked object with each
    /// stored button.
    /// </summary>
    void ClickBtn(GameObject _obj)
    {
        if (m_btnReturn.gameObject == _obj)
        {
            Hide();
        }
        else if (m_btnUpgrade.gameObject == _obj)
        {
            Upgrade();
            // The guide step advances only through the main upgrade button, not the popup's BtnUp.
            if (PlayerData.Instance.pGuideFinish == 1 && PlayerData.Instance.pGuide == 8)
            {
                PlayerData.Instance.pGuide = 9;
                PlayerData.Instance.pGuideFinish = 0;
                UIManage.Instance.GetPanel("GuidePanel").Hide();
            }
        }
        else if (m_btnGet.gameObject == _obj)
        {
            // Upgrade has already raised pGrading, so this is the new rank's award; e.g. reaching
            // rank 5 gives 10 diamonds.
            PlayerData.Instance.pDiamond = PlayerData.Instance.pDiamond + GetUpgradeAwardDiamond();
            PlayerData.Instance.Save();
            m_upLevelParent.SetActive(false);
            SEHAudioManager.Instance.PlayAudio("Award", false, true, AudioType.Sound);
        }
        else if (m_btnDoubleGet.gameObject == _obj)
        {
            // When IsAdvCallBack is 1 the reward waits for ad code 1006, which UICommunicator
            // routes to AdvUpgradeAward; otherwise the doubled award is given at once.
            if (SingletonNoMono<SystemCaller>.Instance.IsAdvCallBack() == 1)
            {
                SingletonNoMono<SystemCaller>.Instance.ShowAdvCallBack("1006");
            }
            else
            {
                AdvUpgradeAward();
            }
        }
        else if (m_btnIcon.gameObject == _obj)
        {
            m_upLevelSureParent.SetActive(true);
            RefreshAtkText();
        }
        else if (m_btnUp.gameObject == _obj)
        {
            m_upLevelSureParent.SetActive(false);
            Upgrade();
        }
        else if (m_btnDown.gameObject == _obj)
        {
            // Same pattern with code 1005, which ends in AdvDownLevel.
            if (SingletonNoMono<SystemCaller>.Instance.IsAdvCallBack() == 1)
            {
                SingletonNoMono<SystemCaller>.Instance.ShowAdvCallBack("1005");
            }
            else
            {
                AdvDownLevel();
            }
        }
        else if (m_btnReturn1.gameObject == _obj)
        {
            m_upLevelSureParent.SetActive(false);
        }
        
    }
    /// <summary>
    /// Colors the required value green when total attack meets or exceeds it and red otherwise,
    /// e.g. 1200 against 1000 is green.
    /// </summary>
    void RefreshAtkText()
    {
        long curAtk = PlayerCreateMgr.Instance.GetTotalAtkAndMaxAtk()[0];
        long needAtk = GlobalMgr.Instance.GradingGetFighting();
        if (curAtk >= needAtk)
        {
            m_recAtkText.color = new Color(0.34901962f, 0.6784314f, 0.3137255f, 1);
        }
        else
        {
            m_recAtkText.color = new Color(0.9647059f, 0.03137255f, 0.03137255f, 1);
        }
        m_curAtkText.text = Formula.GetStringMoney(curAtk, 1000f);
        m_recAtkText.text = Formula.GetStringMoney(needAtk, 1000f);
    }
    /// <summary>
    /// Raises the rank by one, resets experience and saves before filling the reward popup; the old
    /// icon uses pGrading - 1, so going from rank 3 to 4 shows Grading3 then Grading4. No cap is
    /// checked here: Update hides both buttons that call it at rank 11 or without enough
    /// experience.
    /// </summary>
    void Upgrade()
    {
        m_upLevelParent.SetActive(true);

        PlayerData.Instance.pGrading += 1;
        PlayerData.Instance.pExp = 0;
        PlayerData.Instance.Save();
        m_textAwardDiamond.text = "+" + GetUpgradeAwardDiamond().ToString();
        m_gradingNameImage.texture = UnityEngine.Resources.Load<Texture2D>("UIImage/GradingText" + PlayerData.Instance.pGrading);
        m_gradingIconCutImage.texture = UnityEngine.Resources.Load<Texture2D>("UIImage/Grading" + (PlayerData.Instance.pGrading - 1));
        m_gradingIconNextImage.texture = UnityEngine.Resources.Load<Texture2D>("UIImage/Grading" + PlayerData.Instance.pGrading);

        SEHAudioManager.Instance.PlayAudio("Unlock", false, true, AudioType.Sound);
    }
    /// <summary>
    /// Lowers the rank by one, resets experience and saves, then redraws the attack comparison in
    /// the still-open popup. No lower bound is checked here; Update hides the calling button at
    /// rank 0 when ad buttons are enabled.
    /// </summary>
    public void AdvDownLevel()
    {
        PlayerData.Instance.pGrading -= 1;
        PlayerData.Instance.pExp = 0;
        PlayerData.Instance.Save();
        RefreshAtkText();
    }
    /// <summary>
    /// Doubled form of the BtnGet reward, e.g. 40 diamonds at rank 9; it reads pGrading at call
    /// time.
    /// </summary>
    public void AdvUpgradeAward()
    {
        PlayerData.Instance.pDiamond = PlayerData.Instance.pDiamond + GetUpgradeAwardDiamond() * 2;
        PlayerData.Instance.Save();
        m_upLevelParent.SetActive(false);
        SEHAudioManager.Instance.PlayAudio("Award", false, true, AudioType.Sound);
    }
    /// <summary>
    /// Each frame fills the progress bar from GetExpProgress and reloads the rank icon and name
    /// only when pGrading differs from m_iCurGrading.
    /// </summary>
    void Update()
    {
        m_imageProgress.fillAmount = (float)GlobalMgr.Instance.GetExpProgress();
        if (m_iCurGrading != PlayerData.Instance.pGrading)
        {
            m_iCurGrading = PlayerData.Instance.pGrading;
            m_iconImage.texture = UnityEngine.Resources.Load<Texture2D>("UIImage/Grading" + m_iCurGrading);
            m_textGrading.text = GlobalMgr.Instance.GradingGetName();
        }

        // Rank 11 is the last: from there on both upgrade buttons are hidden.
        if (PlayerData.Instance.pGrading < 11)
        {
            // Both upgrade buttons show only when GlobalMgr.EnoughExp reports enough experience.
            if (GlobalMgr.Instance.EnoughExp())
            {

                m_btnUpgrade.gameObject.SetActive(true);
                m_btnUp.gameObject.SetActive(true);
            }
            else
            {
                m_btnUpgrade.gameObject.SetActive(false);
                m_btnUp.gameObject.SetActive(false);
            }

        }
        else
        {
            m_btnUpgrade.gameObject.SetActive(false);
            m_btnUp.gameObject.SetActive(false);
        }
        
        // With ad buttons enabled, rank-down is hidden at rank 0 so pGrading cannot drop below
        // zero through it.
        if (SingletonNoMono<SystemCaller>.Instance.IsShowAdvBtn() == 1)
        {
            if (PlayerData.Instance.pGrading == 0)
            {
                m_btnDown.gameObject.SetActive(false);
            }
            else
            {
                m_btnDown.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Award for the current rank, read after the rank rises: ranks 1 to 11 give 1, 2, 4, 6, 10,
    /// 12, 14, 16, 20, 22, 24, and any other rank, including 0, gives 0.
    /// </summary>
    int GetUpgradeAwardDiamond()
    {
        int diamond = 0;
        switch (PlayerData.Instance.pGrading)
        {
            case 1:
                diamond = 1;
                break;
            case 2:
                diamond = 2;
                break;
            case 3:
                diamond = 4;
                break;
            case 4:
                diamond = 6;
                break;
            case 5:
                diamond = 10;
                break;
            case 6:
                diamond = 12;
                break;
            case 7:
                diamond = 14;
                break;
            case 8:
                diamond = 16;
                break;
            case 9:
                diamond = 20;
                break;
            case 10:
                diamond = 22;
                break;
            case 11:
                diamond = 24;
                break;
            default:
                break;
        }


        return diamond;
    }
}
