/*
 * Opening pauses the game, fills in the money and diamond counts, and selects page 1. Two tab
 * buttons switch between the mecha view (page 0) and the prerogative view (page 1), and each tab
 * swaps its "1" and "2" children to mark which one is selected. Closing unpauses.
 */
using UnityEngine;
using UnityEngine.UI;
public class ShopPanel : UIBase
{
    UIButton m_btnReturn;
    UIButton m_btnChange1;
    UIButton m_btnChange2;

    Text m_textMoney;
    Text m_textDiamond;

    GameObject m_mechaViewObj;
    GameObject m_prerogViewObj;

    
    /// <summary>
    /// -1 matches no page, so the first ChangePage always applies.
    /// </summary>
    int m_iPage=-1;

    /// <summary>
    /// Each table has 50 entries ending at 1; an index outside 0..49 throws
    /// IndexOutOfRangeException.
    /// </summary>
    float[] m_fAryMechaFireRate = new float[] { 0.05f, 0.05f, 0.08f, 0.08f, 0.11f, 0.11f, 0.14f, 0.14f, 0.17f, 0.17f, 0.2f, 0.2f, 0.23f, 0.23f, 0.26f, 0.26f, 0.29f, 0.29f, 0.32f, 0.32f, 0.35f, 0.35f, 0.38f, 0.38f, 0.41f, 0.41f, 0.44f, 0.44f, 0.47f, 0.47f, 0.5f, 0.5f, 0.53f, 0.56f, 0.59f, 0.62f, 0.65f, 0.68f, 0.71f, 0.74f, 0.77f, 0.8f, 0.83f, 0.86f, 0.89f, 0.92f, 0.95f, 0.98f, 0.98f, 1f };
    float[] m_fAryMechaAtk = new float[] { 0.03f, 0.05f, 0.07f, 0.09f, 0.11f, 0.13f, 0.15f, 0.17f, 0.19f, 0.21f, 0.23f, 0.25f, 0.27f, 0.29f, 0.31f, 0.33f, 0.35f, 0.37f, 0.39f, 0.41f, 0.43f, 0.45f, 0.47f, 0.49f, 0.51f, 0.53f, 0.55f, 0.57f, 0.59f, 0.61f, 0.63f, 0.65f, 0.67f, 0.69f, 0.71f, 0.73f, 0.75f, 0.77f, 0.79f, 0.81f, 0.83f, 0.85f, 0.87f, 0.89f, 0.91f, 0.93f, 0.95f, 0.97f, 0.99f, 1f };
    public override void Init()
    {
        base.Init();
        m_btnReturn = transform.Find("BG1/BtnReturn").gameObject.AddComponent<UIButton>();
        m_btnReturn.OnBindEventClick(ClickBtn);
        m_btnChange1 = transform.Find("BG1/BtnChange1").gameObject.AddComponent<UIButton>();
        m_btnChange1.OnBindEventClick(ClickBtn);
        m_btnChange2 = transform.Find("BG1/BtnChange2").gameObject.AddComponent<UIButton>();
        m_btnChange2.OnBindEventClick(ClickBtn);

        m_textMoney = transform.Find("MoneyParent/Text").GetComponent<Text>();
        m_textDiamond = transform.Find("DiamondParent/Text").GetComponent<Text>();

        m_mechaViewObj = transform.Find("BG1/MechaView").gameObject;
        m_prerogViewObj = transform.Find("BG1/PrerogView").gameObject;
    }

    public override void Show()
    {
        base.Show();
        GlobalMgr.Instance.pStopGame = true;

        // Read once per Show; the texts are not refreshed while the panel stays open.
        m_textMoney.text =Formula.GetStringMoney(PlayerData.Instance.pMoney);
        m_textDiamond.text = PlayerData.Instance.pDiamond.ToString();

        // m_iPage survives between openings, so if page 1 was last shown this call returns early
        // and the existing view state stays.
        ChangePage(1);
    }

    public override void Hide()
    {
        base.Hide();
        GlobalMgr.Instance.pStopGame = false;
    }

    
    private void ChangePage(int _page)
    {
        if (m_iPage == _page)
        {
            return;
        }
        
        // Both views are hidden first, so a page other than 0 or 1 leaves both hidden and the tab
        // children untouched, yet is still stored in m_iPage.
        m_mechaViewObj.SetActive(false);
        m_prerogViewObj.SetActive(false);
        if (_page == 0)
        {
            m_btnChange1.transform.Find("1").gameObject.SetActive(true);
            m_btnChange1.transform.Find("2").gameObject.SetActive(false);
            m_btnChange2.transform.Find("1").gameObject.SetActive(false);
            m_btnChange2.transform.Find("2").gameObject.SetActive(true);

            m_mechaViewObj.SetActive(true);
        }
        else if (_page == 1)
        {
            m_btnChange1.transform.Find("1").gameObject.SetActive(false);
            m_btnChange1.transform.Find("2").gameObject.SetActive(true);
            m_btnChange2.transform.Find("1").gameObject.SetActive(true);
            m_btnChange2.transform.Find("2").gameObject.SetActive(false);

            m_prerogViewObj.SetActive(true);
        }
        m_iPage = _page;
    }
    void ClickBtn(GameObject _obj)
    {
        if (m_btnReturn.gameObject == _obj)
        {
            Hide();
        }
        else if (m_btnChange1.gameObject == _obj)
        {
            ChangePage(0);
        }
        else if(m_btnChange2.gameObject == _obj)
        {
            ChangePage(1);
        }
    }
   
    void Update()
    {
        
    }
}
