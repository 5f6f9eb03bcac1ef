/*
 * Drives the main in-game HUD. Init wires the buttons, Show resets per-visit state, and Update
 * polls shared singletons every frame to refresh labels, icons, the purchase price, boost
 * indicators, the aim marker and the tutorial steps. ClickBtn routes clicks to other panels
 * through UIManage, spends PlayerData money on new units through PlayerCreateMgr, or starts boosts
 * either directly or through SystemCaller. Tutorial progress lives in PlayerData.pGuide and
 * pGuideGetMoney: Show resumes the current step, and Update advances a step once its condition is
 * met. Init must run before Show and Update, since both use the references it finds.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;

public class GamePanel: UIBase
{
    private UIButton m_btnGrading;//战力等级
    private UIButton m_btnGetMoney;//领取收益
    private UIButton m_btnSettingPanel;
    private UIButton m_btnSetting;
    private UIButton m_btnSignIn;
    private UIButton m_btnBuy;
    private UIButton m_btnAuto;//自动复合
    private UIButton m_btnFireRate;//射速
    private UIButton m_btnShop;//商店

    private RectTransform m_aimImageRT;

    private RawImage m_buyMechaImage;
    private GameObject m_warningEffObj;
    private GameObject m_speedEffObj;
    private Text m_textGrading;
    private RectTransform m_settingParentRT;
    /// <summary>
    /// When true, Update eases the setting group toward x 68; otherwise toward x -71.5.
    /// BtnSettingPanel toggles it, and Show resets it to false.
    /// </summary>
    private bool m_bMoveSettingParent = false;
    private Text m_textBuyMoney;
    /// <summary>
    /// Buy level the current price was computed for. Update compares it with the freshly derived
    /// level to detect an unlock.
    /// </summary>
    private int m_iBuyLevel;
    /// <summary>
    /// Price charged by the buy button. Update recomputes it, and ClickBtn compares pMoney against
    /// it.
    /// </summary>
    private long m_lBuyMoney;
    /// <summary>
    /// Set by Show and after each purchase so that the next Update recomputes the price.
    /// </summary>
    private bool m_bRefreshBuyMoney = false;
    private RawImage m_iconImage;
    private GameObject m_upgradeTipObj;
    private bool m_bFirstGame;//第一次进入该界面
    /// <summary>
    /// Starts at -1 so the first Update loads an icon for any pGrading other than -1.
    /// </summary>
    private int m_iCurGrading = -1;
    private Text m_fireRateText, m_autoCompoundText;
    /// <summary>
    /// Last boost states applied to the buttons. Update changes the button children only when
    /// GlobalMgr's flags differ from these.
    /// </summary>
    private bool m_bFireRate;
    private bool m_bAutoCompound;
    /// <summary>
    /// While true, ClickBtn ignores every click. Guide steps 1 and 2 set it, and each Show clears
    /// it first.
    /// </summary>
    private bool m_bLockBtn = false;
    /// <summary>
    /// Seconds counted while the game isn't stopped during guide steps 3 and 5. Both steps share
    /// it, and it returns to 0 whenever one of them advances.
    /// </summary>
    private float m_fGuideTime = 0;

    /// <summary>
    /// Finds children by path and attaches a UIButton to each. All buttons go to the one ClickBtn
    /// handler, which tells them apart by GameObject. A missing child path throws here because Find
    /// returns null.
    /// </summary>
    public override void Init()
    {
        base.Init();

        m_btnGrading = transform.Find("BtnGrading").gameObject.AddComponent<UIButton>();
        m_btnGrading.OnBindEventClick(ClickBtn);

        m_btnGetMoney = transform.Find("BtnAdv").gameObject.AddComponent<UIButton>();
        m_btnGetMoney.OnBindEventClick(ClickBtn);

        m_settingParentRT = transform.Find("SettingParent").GetComponent<RectTransform>();
        m_btnSettingPanel = m_settingParentRT.Find("BtnSettingPanel").gameObject.AddComponent<UIButton>();
        m_btnSettingPanel.OnBindEventClick(ClickBtn);
        m_btnSetting = m_settingParentRT.Find("BtnSetting").gameObject.AddComponent<UIButton>();
        m_btnSetting.OnBindEventClick(ClickBtn);
        m_btnSignIn = m_settingParentRT.Find("BtnSignIn").gameObject.AddComponent<UIButton>();
        m_btnSignIn.OnBindEventClick(ClickBtn);


        m_btnBuy = transform.Find("BtnBuy").gameObject.AddComponent<UIButton>();
        m_btnBuy.OnBindEventClick(ClickBtn);

        m_btnAuto = transform.Find("BtnAuto").gameObject.AddComponent<UIButton>();
        m_btnAuto.OnBindEventClick(ClickBtn);

        m_btnFireRate = transform.Find("BtnFireRate").gameObject.AddComponent<UIButton>();
        m_btnFireRate.OnBindEventClick(ClickBtn);
        
        m_btnShop = transform.Find("BtnShop").gameObject.AddComponent<UIButton>();
        m_btnShop.OnBindEventClick(ClickBtn);

        m_fireRateText = m_btnFireRate.transform.Find("Text").GetComponent<Text>();
        m_autoCompoundText = m_btnAuto.transform.Find("Text").GetComponent<Text>();
        m_textBuyMoney= m_btnBuy.transform.Find("Text").GetComponent<Text>();
        m_textGrading = m_btnGrading.transform.Find("Text").GetComponent<Text>();
        m_warningEffObj = transform.Find("EUI_warning").gameObject;
        m_speedEffObj = transform.Find("EUI_speed").gameObject;

        // Stays true until the first Show outside the tutorial, so the offline popup appears once
        // after Init.
        m_bFirstGame = true;
        m_fGuideTime = 0;

        m_upgradeTipObj= transform.Find("UpgradeTipImage").gameObject;
        m_iconImage = m_btnGrading.transform.Find("Icon").GetComponent<RawImage>();
        m_buyMechaImage= m_btnBuy.transform.Find("MechaImage").GetComponent<RawImage>();
        m_aimImageRT = transform.Find("AimImage").GetComponent<RectTransform>();
    }

    public override void Show()
    {
        base.Show();

        // Unlocks clicks first; the guide branches below lock them again for steps 1 and 2.
        m_bLockBtn = false;

        // While pGuideFinish is 1, the guide overlay is reopened for steps that need it. Step 0
        // points at the buy button and step 8 at the grading button. Steps 1 and 2 also lock this
        // panel's buttons. Any other step value shows no overlay here.
        if (PlayerData.Instance.pGuideFinish == 1)
        {
            GuidePanel guidePanel= (GuidePanel)UIManage.Instance.GetPanel("GuidePanel");

            if (PlayerData.Instance.pGuide == 0)
            {
                guidePanel.Show();
                guidePanel.SetGuide1(m_btnBuy.gameObject);
            }
            else if (PlayerData.Instance.pGuide == 1)
            {
                guidePanel.Show();
                guidePanel.SetGuide2();
                SetLockBtn(true);
            }
            else if (PlayerData.Instance.pGuide == 2)
            {
                guidePanel.Show();
                guidePanel.SetGuide3();
                SetLockBtn(true);
            }
            else if (PlayerData.Instance.pGuide == 6)
            {
                guidePanel.Show();
                guidePanel.SetGuide6();
            }
            else if (PlayerData.Instance.pGuide == 8)
            {
                guidePanel.Show();
                guidePanel.SetGuide8(m_btnGrading.gameObject);
            }
        }
        else
        {
            //第一次进入游戏界面 显示离线弹框
            if (m_bFirstGame)
            {
                OffLinePanel panel = (OffLinePanel)UIManage.Instance.GetPanel("OffLinePanel");
            panel.Show();
            // The hide callback chains the sign-in panel when pShowSignIn is 1, so the two popups
            // appear one after the other.
            panel.SetHideCallBack(delegate () {
                    if (PlayerData.Instance.pShowSignIn == 1)
                    {
                        UIManage.Instance.GetPanel("SignInPanel").Show();
                    }
                });
            m_bFirstGame = false;
            }
        }
        
        //设置界面
        Vector3 vPos = m_settingParentRT.anchoredPosition3D;
        // Snaps the setting group back to its collapsed x at once, without easing.
        m_settingParentRT.anchoredPosition3D = new Vector3(-71.5f, vPos.y, vPos.z);
        m_bMoveSettingParent = false;

        //金币购买角色
        int iLevel = PlayerData.Instance.pUnlockPlaneLevel - 6;
        if (iLevel <= 0)
        {
            iLevel = 1;
        }
        m_iBuyLevel = iLevel;
        m_bRefreshBuyMoney = true;

        // Copies the current flags so Update sees no change and leaves the button overlays alone
        // until a flag flips.
        m_bFireRate = GlobalMgr.Instance.pFireRate;
        m_bAutoCompound = GlobalMgr.Instance.pAutoCompound;

        // The fire-rate and auto-compound buttons are shown only when IsShowAdvBtn returns 1.
        if (SingletonNoMono<SystemCaller>.Instance.IsShowAdvBtn()==1)
        {
            m_btnFireRate.gameObject.SetActive(true);
            m_btnAuto.gameObject.SetActive(true);
        }
        else
        {
            m_btnFireRate.gameObject.SetActive(false);
            m_btnAuto.gameObject.SetActive(false);
        }
    }

    public override void Hide()
    {
        base.Hide();
    }

    /// <summary>
    /// Compares the sender with each button's GameObject. Nothing happens while m_bLockBtn is set.
    /// </summary>
    private void ClickBtn(GameObject _obj)
    {
        if (m_bLockBtn) return;

        if (m_btnGrading.gameObject == _obj)
        {
            UIManage.Instance.GetPanel("CareerPanel").Show();
        }
        else if (m_btnGetMoney.gameObject == _obj)
        {
            UIManage.Instance.GetPanel("GetMoneyPanel").Show();
        }
        else if (m_btnSettingPanel.gameObject == _obj)
        {
            // Only the flag flips here; Update then eases the setting group toward the matching
            // position.
            if (!m_bMoveSettingParent)
            {
                m_bMoveSettingParent = true;
            }
            else
            {
                m_bMoveSettingParent = false;
            }
        }
        else if (m_btnSetting.gameObject == _obj)
        {
            UIManage.Instance.GetPanel("SettingPanel").Show();
        }
        else if (m_btnSignIn.gameObject == _obj)
        {
            UIManage.Instance.GetPanel("SignInPanel").Show();
        }
        else if (m_btnBuy.gameObject == _obj)
        {
            // A result of -1 takes the no-space branch. Any other value is the slot index passed
            // to CreatePlayerAwait.
            int index = PlayerCreateMgr.Instance.CheckLeisure();
            if (index != -1)
            {
                // Money is deducted and saved before the unit is created. pBuyPlaneCount then
                // grows, and the refresh flag makes the next Update price the next purchase from
                // the higher count.
                if (PlayerData.Instance.pMoney >= m_lBuyMoney)
                {
                    PlayerData.Instance.pMoney -= m_lBuyMoney;
                    PlayerData.Instance.Save();
                    int iLevel = PlayerData.Instance.pUnlockPlaneLevel - 6;
                    if (iLevel <= 0)
                    {
                        iLevel = 1;
                    }
                    PlayerCreateMgr.Instance.CreatePlayerAwait(index, iLevel);
                    PlayerData.Instance.pBuyPlaneCount++;
                    m_bRefreshBuyMoney = true;
                }
                else
                {
                    ((TipPanel)UIManage.Instance.GetPanel("TipPanel")).ShowSetText("金币不足！");
                }
            }
            else
            {
                ((TipPanel)UIManage.Instance.GetPanel("TipPanel")).ShowSetText("没有位置了！");
            }
        }
        else if (m_btnShop.gameObject == _obj)
        {
            UIManage.Instance.GetPanel("ShopPanel").Show();
        }
        else if (m_btnAuto.gameObject == _obj)
        {
            // A boost that is already active ignores the click. When IsAdvCallBack returns 1, the
            // request goes to ShowAdvCallBack with id 1001 instead of starting the boost here.
            if (!GlobalMgr.Instance.pAutoCompound)
            {
                if (SingletonNoMono<SystemCaller>.Instance.IsAdvCallBack() == 1)
                {
                    SingletonNoMono<SystemCaller>.Instance.ShowAdvCallBack("1001");
                }
                else
                {
                    AdvAutoCompound();
                }
            }
        }
        else if (m_btnFireRate.gameObject == _obj)
        {
            // Same pattern as auto-compound, using id 1000.
            if (!GlobalMgr.Instance.pFireRate)
            {
                if (SingletonNoMono<SystemCaller>.Instance.IsAdvCallBack() == 1)
                {
                    SingletonNoMono<SystemCaller>.Instance.ShowAdvCallBack("1000");
                }
                else
                {
                    AdvFireRate();
                }
            }
        }
    }

    /// <summary>
    /// 添加自动复合
    /// </summary>
    public void AdvAutoCompound()
    {
        RefreshUpdateData.Instance.OpenAutoCompound();
    }

    /// <summary>
    /// 添加射速
    /// </summary>
    public void AdvFireRate()
    {
        RefreshUpdateData.Instance.OpenFireRate();
        m_speedEffObj.SetActive(true);
    }

    public void ActiveEffObj(bool _active)
    {
        m_warningEffObj.SetActive(_active);
    }

    public void SetLockBtn(bool _lock)
    {
        m_bLockBtn = _lock;
    }

    /// <summary>
    /// Converts a screen point into this panel's local rect space through the 2D UI camera. The
    /// Vector3's z is dropped by the conversion to Vector2.
    /// </summary>
    private Vector2 GetUIPos(Vector3 _worldPos)
    {
        Vector2 pos= new Vector2();
        RectTransformUtility.ScreenPointToLocalPointInRectangle(GetComponent<RectTransform>(), _worldPos, UIManage.Instance.pCamera2D, out pos);
        return pos;
    }

    /// <summary>
    /// 将3D场景坐标转换为UI坐标  
    /// </summary>  
    /// <param name="_worldPos">3D场景坐标</param>  
    /// <returns>UI坐标</returns>  
    Camera m_camera3d;
    /// <summary>
    /// Projects a world point through the 3D camera to screen space, then into this panel's local
    /// coordinates through the UI camera. The result is assigned straight to the aim image's
    /// anchored position.
    /// </summary>
    private Vector2 WorldToUIPos(Vector3 _worldPos)
    {
        // The object named Camera is looked up on first use and cached after that.
        if (m_camera3d == null)
        {
            m_camera3d = GameObject.Find("Camera").GetComponent<Camera>();
        }
        Vector2 p = m_camera3d.WorldToScreenPoint(_worldPos);
        Vector2 pos = new Vector2();
        RectTransformUtility.ScreenPointToLocalPointInRectangle(GetComponent<RectTransform>(), p, UIManage.Instance.pCamera2D, out pos);
        return pos;
    }

    //判断是否点击在UI上
    private bool IsPointerOverUIObject(Vector3 _pos)
    {
        // Raycasts every UI raycaster at the given screen point and returns true when anything is
        // hit.
        PointerEventData eventData = new PointerEventData(EventSystem.current);

        eventData.position = new Vector2(_pos.x, _pos.y);
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventData, results);
        return results.Count > 0;
    }

    /// <summary>
    /// Each frame the lerps cover 5 × deltaTime of the remaining distance, about 8% at 60 fps. They
    /// therefore approach their target without landing on it exactly.
    /// </summary>
    private void Update()
    {
        Vector3 vPos = m_settingParentRT.anchoredPosition3D;
        if (m_bMoveSettingParent)
        {
            m_settingParentRT.anchoredPosition3D= Vector3.Lerp(m_settingParentRT.anchoredPosition3D, new Vector3(68f, vPos.y, vPos.z), Time.deltaTime * 5f);
        }
        else
        {
            m_settingParentRT.anchoredPosition3D = Vector3.Lerp(m_settingParentRT.anchoredPosition3D, new Vector3(-71.5f, vPos.y, vPos.z), Time.deltaTime * 5f);
        }

        m_textGrading.text = GlobalMgr.Instance.GradingGetName();

        //刷新icon
        if (m_iCurGrading != PlayerData.Instance.pGrading)
        {
            m_iCurGrading = PlayerData.Instance.pGrading;
            // The texture path ends with the grading number; grading 3 loads UIImage/Grading3. It
            // is reloaded only when the grading changes.
            m_iconImage.texture = Resources.Load<Texture2D>("UIImage/Grading" + m_iCurGrading);
        }

        //刷新金币购买角色
        int iLevel = PlayerData.Instance.pUnlockPlaneLevel - 6;
        if (iLevel <= 0)
        {
            iLevel = 1;
        }

        // A merge that unlocks a higher buy level refreshes the price too, so a purchase is charged
        // for the robot it creates.
        if (m_bRefreshBuyMoney || m_iBuyLevel != iLevel)
        {
            // A new buy level restarts the purchase count at zero.
            if (m_iBuyLevel != iLevel)
            {
                PlayerData.Instance.pBuyPlaneCount = 0;
                // Loads the picture of the new buy level.
                m_buyMechaImage.texture = Resources.Load<Texture2D>("UIImage/feiji" + iLevel);
            }

            // Level 1 prices from pBuyPlaneCount with 100 and 1.07. Higher levels first derive a
            // base from iStep with 1500 and 3.1, where iStep is the level minus 2 floored at 0, so
            // levels 2 and 3 use steps 0 and 1. They then add a count-based amount computed from
            // that base with 1.17.
            if (iLevel == 1)
            {
                m_lBuyMoney = Formula.Calculate(PlayerData.Instance.pBuyPlaneCount, 100f, 1.07f, 0);
            }
            else
            {
                int iStep = iLevel - 2;
                if (iStep <= 0)
                {
                    iStep = 0;
                }
                m_lBuyMoney = Formula.Calculate(iStep, 1500f, 3.1f, 0);
                m_lBuyMoney += Formula.Calculate(PlayerData.Instance.pBuyPlaneCount, m_lBuyMoney, 1.17f, 0);
            }

            m_textBuyMoney.text = "$"+ Formula.GetStringMoney(m_lBuyMoney, 1000d);
            // Recording the level stops the unlock check above from firing again on the next
            // frame.
            m_iBuyLevel = iLevel;
            m_bRefreshBuyMoney = false;
        }

        // The child named 2 and the timer text are visible only while the boost is active. They
        // are touched only when the flag flips.
        if (m_bFireRate != GlobalMgr.Instance.pFireRate)
        {
            m_bFireRate= GlobalMgr.Instance.pFireRate;
            if (m_bFireRate)
            {
                m_btnFireRate.transform.Find("2").gameObject.SetActive(true);
                m_fireRateText.gameObject.SetActive(true);
            }
            else
            {
                m_btnFireRate.transform.Find("2").gameObject.SetActive(false);
                m_fireRateText.gameObject.SetActive(false);
            }
        }

        if (m_bAutoCompound != GlobalMgr.Instance.pAutoCompound)
        {
            m_bAutoCompound = GlobalMgr.Instance.pAutoCompound;
            if (m_bAutoCompound)
            {
                m_btnAuto.transform.Find("2").gameObject.SetActive(true);
                m_autoCompoundText.gameObject.SetActive(true);
            }
            else
            {
                m_btnAuto.transform.Find("2").gameObject.SetActive(false);
                m_autoCompoundText.gameObject.SetActive(false);
            }
        }

        // atkData[0] is read as a bool and atkData[1] as a world position. The marker follows that
        // point and spins 130 degrees per second. It is hidden while pStopGame is set.
        object[] atkData = PlayerCreateMgr.Instance.GetHandAtkData();
        if ((bool)atkData[0]&&!GlobalMgr.Instance.pStopGame)
        {
            m_aimImageRT.gameObject.SetActive(true);
            m_aimImageRT.anchoredPosition3D = WorldToUIPos((Vector3)atkData[1]);
            m_aimImageRT.Rotate(Vector3.forward * 130f * Time.deltaTime);
        }
        else
        {
            m_aimImageRT.gameObject.SetActive(false);
        }

        // Timer labels are rewritten every frame while their boosts are on.
        if (GlobalMgr.Instance.pFireRate)
        {
            m_fireRateText.text= Formula.GetStringTime(RefreshUpdateData.Instance.GetFireRateTime());
        }

        if (GlobalMgr.Instance.pAutoCompound)
        {
            m_autoCompoundText.text = Formula.GetStringTime(RefreshUpdateData.Instance.GetAutoCompoundTime());
        }

        // The upgrade hint follows EnoughExp every frame.
        if (GlobalMgr.Instance.EnoughExp())
        {
            m_upgradeTipObj.SetActive(true);
        }
        else
        {
            m_upgradeTipObj.SetActive(false);
        }

        if (PlayerData.Instance.pGuideFinish == 1)
        {
            // Step 0 moves to 1 once at least two unit objects exist, then shows guide 2 and locks
            // the buttons.
            if (PlayerData.Instance.pGuide == 0)
            {
                if (PlayerCreateMgr.Instance.GetPlayerObjCount() >= 2)
                {
                    PlayerData.Instance.pGuide = 1;

                    GuidePanel guidePanel = (GuidePanel)UIManage.Instance.GetPanel("GuidePanel");
                    guidePanel.Show();
                    guidePanel.SetGuide2();
                    SetLockBtn(true);
                }
            }
            else if (PlayerData.Instance.pGuide == 3)
            {
                // Time counts only while the game isn't stopped, so popups that set pStopGame
                // pause this five-second wait.
                if (!GlobalMgr.Instance.pStopGame)
                {
                    m_fGuideTime += Time.deltaTime;
                }

                // After five seconds, step 3 moves to 4 and opens the sign-in panel.
                if (m_fGuideTime >= 5)
                {
                    m_fGuideTime = 0;
                    PlayerData.Instance.pGuide = 4;
                    UIManage.Instance.GetPanel("SignInPanel").Show();
                }
            }
            else if (PlayerData.Instance.pGuide == 5)
            {

                if (!GlobalMgr.Instance.pStopGame)
                {
                    m_fGuideTime += Time.deltaTime;
                }

                if (m_fGuideTime >= 5)
                {
                    m_fGuideTime = 0;
                    PlayerData.Instance.pGuide = 6;

                    GuidePanel guidePanel = (GuidePanel)UIManage.Instance.GetPanel("GuidePanel");
                    guidePanel.Show();
                    guidePanel.SetGuide6();
                }
            }
            else if (PlayerData.Instance.pGuide == 7)
            {
                // Step 7 moves to 8 as soon as EnoughExp is true, pointing the guide at the
                // grading button.
                if (GlobalMgr.Instance.EnoughExp())
                {
                    PlayerData.Instance.pGuide = 8;

                    GuidePanel guidePanel = (GuidePanel)UIManage.Instance.GetPanel("GuidePanel");
                    guidePanel.Show();
                    guidePanel.SetGuide8(m_btnGrading.gameObject);
                }
            }
        }
        else
        {
            // After the tutorial, pGuideGetMoney 1 waits for banked income with the offline,
            // sign-in and career panels all closed. It then points the guide at the collect button
            // and moves to 2, which GetMoneyPanel.Show picks up.
            if (PlayerData.Instance.pGuideGetMoney == 1)
            {
                if (PlayerData.Instance.pSaveGetMoney > 0)
                {
                    GameObject offObj = (UIManage.Instance.GetPanel("OffLinePanel")).gameObject;
                    GameObject signInObj=(UIManage.Instance.GetPanel("SignInPanel")).gameObject;
                    GameObject careerObj = (UIManage.Instance.GetPanel("CareerPanel")).gameObject;

                    if (!offObj.activeSelf&& !signInObj.activeSelf
                        && !careerObj.activeSelf)
                    {
                        GuidePanel guidePanel = (GuidePanel)UIManage.Instance.GetPanel("GuidePanel");
                        guidePanel.Show();
                        guidePanel.SetGuideGetMoney(m_btnGetMoney.gameObject);
                        PlayerData.Instance.pGuideGetMoney = 2;
                    }
                }
            }
        }
    }
}
