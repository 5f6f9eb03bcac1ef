/*
 * Quit confirmation panel: return just hides it, yes hides it and calls Application.Quit. Show
 * sets GlobalMgr's pStopGame and Hide clears it, so gameplay pauses while it is open.
 */
using UnityEngine;
using UnityEngine.UI;


public class ExitPanel : UIBase
{
    private UIButton m_btnReturn;
    private UIButton m_btnYes;
    public override void Init()
    {
        base.Init();
        m_btnReturn = transform.Find("BG1/BtnReturn").gameObject.AddComponent<UIButton>();
        m_btnReturn.OnBindEventClick(ClickBtn);
        m_btnYes = transform.Find("BG1/BtnYes").gameObject.AddComponent<UIButton>();
        m_btnYes.OnBindEventClick(ClickBtn);

    }
    public void ClickBtn(GameObject _obj)
    {
        if (m_btnReturn.gameObject == _obj)
        {
            Hide();
        }
        else if (m_btnYes.gameObject == _obj)
        {
            // Hide runs first so pStopGame is cleared before quitting.
            Hide();
            Application.Quit();
        }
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
    void Update()
    {

    }
}
