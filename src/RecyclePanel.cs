/*
 * A confirmation panel for recycling. SetMoney prices the given level and shows its image, and
 * confirming adds that price to the player's money, saves, closes and runs a one-shot callback.
 * The game is paused while the panel is open.
 */
using UnityEngine;
using UnityEngine.UI;
public class RecyclePanel : UIBase
{
    UIButton m_btnReturn;
    UIButton m_btnCancel;
    UIButton m_btnSure;

    Text m_textMoney;
    long m_lBuyMoney;

    public delegate void CallBack();

    CallBack m_sureCallBack;

    RawImage m_mechaImage;
    public override void Init()
    {
        base.Init();
        m_btnReturn = transform.Find("BG1/BtnReturn").gameObject.AddComponent<UIButton>();
        m_btnReturn.OnBindEventClick(ClickBtn);
        m_btnCancel = transform.Find("BG1/BtnCancel").gameObject.AddComponent<UIButton>();
        m_btnCancel.OnBindEventClick(ClickBtn);
        m_btnSure = transform.Find("BG1/BtnSure").gameObject.AddComponent<UIButton>();
        m_btnSure.OnBindEventClick(ClickBtn);

        m_mechaImage = transform.Find("BG1/MechaImage").GetComponent<RawImage>();

        m_textMoney = transform.Find("BG1/TextMoney").GetComponent<Text>();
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

    /// <summary>
    /// Level 1 pays a flat 100; any other level uses Formula.Calculate with level − 2 floored at 0,
    /// so every level of 2 or below other than 1 uses index 0. Example: level 5 calls Calculate(3,
    /// 1500, 3.1, 0).
    /// </summary>
    public void SetMoney(int _level)
    {
        switch (_level)
        {
            case 1:
                {
                    m_lBuyMoney = 100;
                }
                break;
            default:
                {
                    int iLevel = _level - 2;
                    if (iLevel <= 0)
                    {
                        iLevel = 0;
                    }

                    m_lBuyMoney = Formula.Calculate(iLevel, 1500f, 3.1f, 0f);
                }
                break;
        }
        m_textMoney.text = "$"+Formula.GetStringMoney(m_lBuyMoney);
        // The path is the prefix with the level number appended; for example, level 5 loads
        // "UIImage/feiji5" from a Resources folder.
        m_mechaImage.texture = Resources.Load<Texture2D>("UIImage/feiji"+_level);
    }

    public void SetSureCallBack(CallBack _cb)
    {
        m_sureCallBack = _cb;
    }

    void ClickBtn(GameObject _obj)
    {
        if (m_btnReturn.gameObject == _obj)
        {
            Hide();
        }
        else if (m_btnCancel.gameObject == _obj)
        {
            // Return and Cancel close without paying and leave m_sureCallBack set.
            Hide();
        }
        else if (m_btnSure.gameObject == _obj)
        {
            PlayerData.Instance.pMoney += m_lBuyMoney;
            PlayerData.Instance.Save();
            Hide();

            SEHAudioManager.Instance.PlayAudio("Award", false, true, AudioType.Sound);

            // Runs after the save and Hide, then is cleared so it fires once.
            if (m_sureCallBack != null)
            {
                m_sureCallBack();
                m_sureCallBack = null;
            }
        }
    }

    void Update()
    {
        
    }
}
