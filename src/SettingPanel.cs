/*
 * Settings panel with one return button: Init finds it under BG1, Show sets the global pause flag,
 * and Hide clears it.
 */
using UnityEngine;

/// <summary>
/// Settings panel; it pauses the game while open.
/// </summary>
public class SettingPanel : UIBase
{
    private UIButton m_btnReturn;

    public override void Init()
    {
        base.Init();
        m_btnReturn = transform.Find("BG1/BtnReturn").gameObject.AddComponent<UIButton>();
        m_btnReturn.OnBindEventClick(ClickBtn);
    }

    public override void Show()
    {
        base.Show();
        GlobalMgr.Instance.pStopGame = true;
    }

    public override void Hide()
    {
        base.Hide();
        GlobalMgr.Instance.pStopGame = false;
    }

    private void ClickBtn(GameObject _obj)
    {
        // The handler gets the clicked object, so it checks that it is the return button before
        // hiding.
        if (m_btnReturn.gameObject == _obj)
        {
            Hide();
        }
    }
}
