// Stands in for the engine's UI panel prefabs (blank placeholders): LoadingPanel and the 14 preloaded panels.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Stands in for the engine's UI prefabs under Resources/UI (blank placeholders): LoadingPanel and
/// the 14 panels LoadingPanel preloads. Each has its UIBase script and every child path and
/// component that its Init, Show and Update look up: Text where the script reads a Text, Image and
/// RawImage likewise, plain objects otherwise. Texts start blank or with a label. Children start
/// active, except what a resting game screen hides (GamePanel's effects and boost timers).
/// </summary>
public static class PlaceholderPanels
{
    #region public parameter

    /// <summary>
    /// The panels LoadingPanel preloads, in its order.
    /// </summary>
    public static readonly string[] PANEL_NAMES = { "MainPanel", "GamePanel", "UnlockPanel", "CareerPanel",
        "RecyclePanel", "GuidePanel", "GetMoneyPanel", "SignInPanel", "SettingPanel", "ShopPanel",
        "OffLinePanel", "TipPanel", "ExitPanel", "AdvBGPanel" };

    #endregion

    #region private parameter

    private static readonly Dictionary<string, Func<GameObject>> m_dicBuilders = new Dictionary<string, Func<GameObject>>()
    {
        { "LoadingPanel", BuildLoadingPanel },
        { "MainPanel", BuildMainPanel },
        { "GamePanel", BuildGamePanel },
        { "UnlockPanel", BuildUnlockPanel },
        { "CareerPanel", BuildCareerPanel },
        { "RecyclePanel", BuildRecyclePanel },
        { "GuidePanel", BuildGuidePanel },
        { "GetMoneyPanel", BuildGetMoneyPanel },
        { "SignInPanel", BuildSignInPanel },
        { "SettingPanel", () => Panel<SettingPanel>("SettingPanel", "BG1/BtnReturn") },
        { "ShopPanel", BuildShopPanel },
        { "OffLinePanel", BuildOffLinePanel },
        { "TipPanel", BuildTipPanel },
        { "ExitPanel", () => Panel<ExitPanel>("ExitPanel", "BG1/BtnReturn", "BG1/BtnYes") },
        { "AdvBGPanel", () => Panel<AdvBGPanel>("AdvBGPanel", "BtnReturn") },
    };

    #endregion

    #region public function

    public static void Register()
    {
        foreach (KeyValuePair<string, Func<GameObject>> pair in m_dicBuilders)
        {
            EngineHost.RegisterPrefab("UI/" + pair.Key, pair.Value);
        }
    }

    #endregion

    #region panels

    /// <summary>
    /// A panel root named _name with its script T and the plain objects at _paths (buttons and
    /// groups: UIButton is added by the scripts themselves).
    /// </summary>
    private static GameObject Panel<T>(string _name, params string[] _paths) where T : UIBase
    {
        GameObject go = Placeholder.Root<T>(_name).gameObject;
        foreach (string strPath in _paths)
        {
            Placeholder.Path(go, strPath);
        }
        return go;
    }

    private static GameObject BuildLoadingPanel()
    {
        GameObject go = Panel<LoadingPanel>("LoadingPanel", "zg");
        Placeholder.Picture(go, "ImageProgress");
        return go;
    }

    private static GameObject BuildMainPanel()
    {
        return Panel<MainPanel>("MainPanel", "BtnInGame");
    }

    /// <summary>
    /// The game screen: buy button with price and picture, rank button, boosts (ad) with their
    /// "active" look "2" and countdown Text hidden at rest, shop, stored income, the settings drawer,
    /// the danger and speed effects (hidden), the rank-up hint and the hand-aim ring.
    /// </summary>
    private static GameObject BuildGamePanel()
    {
        GameObject go = Panel<GamePanel>("GamePanel");
        Placeholder.Label(go, "BtnBuy/Text", "$100");
        Placeholder.Raw(go, "BtnBuy/MechaImage");
        Placeholder.Label(go, "BtnGrading/Text", "");
        Placeholder.Raw(go, "BtnGrading/Icon");
        Placeholder.Path(go, "BtnAdv");
        Placeholder.Path(go, "BtnShop");
        Placeholder.Label(go, "BtnFireRate/Text", "").gameObject.SetActive(false);
        Placeholder.Inactive(go, "BtnFireRate/2");
        Placeholder.Label(go, "BtnAuto/Text", "").gameObject.SetActive(false);
        Placeholder.Inactive(go, "BtnAuto/2");
        Placeholder.Path(go, "SettingParent/BtnSettingPanel");
        Placeholder.Path(go, "SettingParent/BtnSetting");
        Placeholder.Path(go, "SettingParent/BtnSignIn");
        Placeholder.Inactive(go, "EUI_warning");
        Placeholder.Inactive(go, "EUI_speed");
        Placeholder.Path(go, "UpgradeTipImage");
        Placeholder.Path(go, "AimImage");
        return go;
    }

    private static GameObject BuildUnlockPanel()
    {
        GameObject go = Panel<UnlockPanel>("UnlockPanel", "LightImage");
        Placeholder.Raw(go, "MechaImage");
        Placeholder.Label(go, "NameText", "");
        Placeholder.Picture(go, "Progress1");
        Placeholder.Picture(go, "Progress2");
        Placeholder.Path(go, "Btn");
        return go;
    }

    /// <summary>
    /// The rank screen, its promotion popup (UpLevelParent) and its promote / demote choice
    /// (UpLevelSureParent).
    /// </summary>
    private static GameObject BuildCareerPanel()
    {
        GameObject go = Panel<CareerPanel>("CareerPanel", "3D/Model", "BG1/BtnReturn", "BG1/BtnUpgrade");
        Placeholder.Label(go, "BG1/BtnIcon/Text", "");
        Placeholder.Raw(go, "BG1/BtnIcon/Icon");
        Placeholder.Label(go, "BG1/MoneyParent/Text", "0");
        Placeholder.Label(go, "BG1/DiamondParent/Text", "0");
        Placeholder.Label(go, "BG1/AttackParent/Text", "");
        Placeholder.Picture(go, "BG1/ProgressParent/Progress");
        Placeholder.Raw(go, "BG1/BG2/MechaImage");
        Placeholder.Label(go, "BG1/BG3/TextAtk", "");
        Placeholder.Label(go, "BG1/BG3/TextSale", "");

        Placeholder.Raw(go, "UpLevelParent/GradingNameImage");
        Placeholder.Raw(go, "UpLevelParent/GradingIconCutImage");
        Placeholder.Raw(go, "UpLevelParent/GradingIconNextImage");
        Placeholder.Label(go, "UpLevelParent/BG/Text3", "");
        Placeholder.Path(go, "UpLevelParent/BG/BtnGet");
        Placeholder.Path(go, "UpLevelParent/BG/BtnDoubleGet");

        Placeholder.Label(go, "UpLevelSureParent/BG/TextAtk1", "");
        Placeholder.Label(go, "UpLevelSureParent/BG/TextAtk2", "");
        Placeholder.Path(go, "UpLevelSureParent/BG/BtnUp");
        Placeholder.Path(go, "UpLevelSureParent/BG/BtnDown");
        Placeholder.Path(go, "UpLevelSureParent/BG/BtnReturn");
        return go;
    }

    private static GameObject BuildRecyclePanel()
    {
        GameObject go = Panel<RecyclePanel>("RecyclePanel", "BG1/BtnReturn");
        Placeholder.Raw(go, "BG1/MechaImage");
        Placeholder.Label(go, "BG1/TextMoney", "");
        Placeholder.Path(go, "BG1/BtnCancel");
        Placeholder.Path(go, "BG1/BtnSure");
        return go;
    }

    /// <summary>
    /// The tutorial overlay: the masked background (the mask's "_Origin" goes to its material), the
    /// hint Text, the hands of each step and the two tap-anywhere buttons.
    /// </summary>
    private static GameObject BuildGuidePanel()
    {
        GameObject go = Panel<GuidePanel>("GuidePanel");
        Placeholder.Raw(go, "BG");
        Placeholder.Path(go, "Guide6");
        Placeholder.Path(go, "GuideUFO");
        Placeholder.Label(go, "Text", "");
        foreach (string strHand in new[] { "HandImage1", "HandImage2", "HandImage3", "HandImage8", "HandImageGetMoney" })
        {
            Placeholder.Path(go, strHand);
        }
        return go;
    }

    private static GameObject BuildGetMoneyPanel()
    {
        GameObject go = Panel<GetMoneyPanel>("GetMoneyPanel", "BG1/BtnReturn");
        Placeholder.Label(go, "BG1/TextMoney", "");
        Placeholder.Picture(go, "BG1/Progress");
        Placeholder.Path(go, "BG1/Btn");
        Placeholder.Path(go, "BG1/BtnFree");
        return go;
    }

    /// <summary>
    /// Daily sign-in: seven days (m_lstItems), each with its unclaimed (Obj1) and claimed (Obj2)
    /// look; the get button and the "claimed today" note.
    /// </summary>
    private static GameObject BuildSignInPanel()
    {
        GameObject go = Panel<SignInPanel>("SignInPanel", "BG1/BtnReturn");
        SignInPanel panel = go.GetComponent<SignInPanel>();
        panel.m_lstItems = new List<SignInItem>();
        for (int i = 1; i <= 7; i++)
        {
            SignInItem item = Placeholder.Path(go, "BG1/Day" + i).AddComponent<SignInItem>();
            item.m_obj1 = Placeholder.Path(item.gameObject, "Obj1");
            item.m_obj2 = Placeholder.Path(item.gameObject, "Obj2");
            panel.m_lstItems.Add(item);
        }
        Placeholder.Path(go, "BG1/BtnGet");
        Placeholder.Path(go, "BG1/Text");
        Placeholder.Label(go, "DiamondParent/Text", "0");
        return go;
    }

    /// <summary>
    /// The shop: two tabs, each with its unselected (1) and selected (2) look, and their two views.
    /// </summary>
    private static GameObject BuildShopPanel()
    {
        GameObject go = Panel<ShopPanel>("ShopPanel", "BG1/BtnReturn", "BG1/BtnChange1/1", "BG1/BtnChange1/2",
            "BG1/BtnChange2/1", "BG1/BtnChange2/2", "BG1/MechaView", "BG1/PrerogView");
        Placeholder.Label(go, "MoneyParent/Text", "0");
        Placeholder.Label(go, "DiamondParent/Text", "0");
        return go;
    }

    private static GameObject BuildOffLinePanel()
    {
        GameObject go = Panel<OffLinePanel>("OffLinePanel", "BG1/BtnReturn", "BG1/BtnGet2", "BG1/BtnGet3");
        Placeholder.Label(go, "BG1/TextMoney", "");
        return go;
    }

    private static GameObject BuildTipPanel()
    {
        GameObject go = Panel<TipPanel>("TipPanel");
        Placeholder.Label(go, "Text", "");
        return go;
    }

    #endregion
}
