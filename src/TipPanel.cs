/*
 * A short-lived tip: ShowSetText sets the message, resets a timer and shows the panel, and Update
 * hides it once 1.5 seconds have accumulated.
 */
using UnityEngine;
using UnityEngine.UI;
public class TipPanel : UIBase
{
    Text m_text;
    float m_fTime;

    public enum TipType 
    {
        Common          = 0,
        NoEnough        = 1,
    }

    TipType m_tipType;
    public override void Init()
    {
        base.Init();
        m_text = transform.Find("Text").GetComponent<Text>();
    }

    public void ClickBtn(GameObject _obj)
    {

    }

    public void ShowSetText(string _text)
    {
        // Show alone does not reset the timer, so only ShowSetText gives the full 1.5 seconds.
        m_fTime = 0;

        // Turning the text object off and on re-runs its OnDisable/OnEnable even when it was
        // already active.
        m_text.gameObject.SetActive(false);
        m_text.gameObject.SetActive(true);
        m_text.text = _text;

      Show();
    }

    public void SetTipType(TipType _type)
    {
        m_tipType = _type;
    }
    public override void Show()
    {
        base.Show();
    }
    public override void Hide()
    {
        base.Hide();
    }
    void Update()
    {
        m_fTime += Time.deltaTime;
        if (m_fTime >= 1.5f)
        {
            Hide();
        }

        switch(m_tipType)
        {
            case TipType.Common:
                {

                }
                break;
            case TipType.NoEnough:
                {

                }
                break;
        }

    }
}
