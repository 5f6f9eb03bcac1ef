/*
 * Panel whose return button hides it and reports the close through
 * SystemCaller.AdvPanelCloseCallBack; ad codes 1007 and 1008 show and hide it.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdvBGPanel : UIBase
{
    private UIButton m_btnReturn;

    public override void Init()
    {
        base.Init();
        m_btnReturn = transform.Find("BtnReturn").gameObject.AddComponent<UIButton>();
        m_btnReturn.OnBindEventClick(ClickBtn);
    }
    public void ClickBtn(GameObject _obj)
    {
        Hide();
        SingletonNoMono<SystemCaller>.Instance.AdvPanelCloseCallBack(string.Empty);
    }
    void Update()
    {

    }
}
