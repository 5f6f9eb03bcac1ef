/*
 * A shop entry that shows one of two child groups for the locked or unlocked state and routes both
 * buttons to one click handler. The buttons and groups are serialized fields that must be assigned
 * before Start binds them.
 */
using UnityEngine;
using UnityEngine.UI;
public class ShopMechaItem : MonoBehaviour
{
    public int m_iLevel;
    public GameObject m_parentObj1;
    public GameObject m_parentObj2;
    public Text m_textMoney;

    public UIButton m_btnBuy;
    public UIButton m_btnAdv;
    // Start is called before the first frame update
    void Start()
    {
        m_btnBuy.OnBindEventClick(OnClick);
        m_btnAdv.OnBindEventClick(OnClick);
    }

    void OnClick(GameObject _obj)
    {
        if (m_btnBuy.gameObject == _obj)
        {
        }
        else if (m_btnAdv.gameObject == _obj)
        {
        }
    }

    /// <summary>
    /// true shows only m_parentObj1; false shows only m_parentObj2.
    /// </summary>
    public void SetLock(bool _lock)
    {
        if (_lock)
        {
            m_parentObj1.SetActive(true);
            m_parentObj2.SetActive(false);
        }
        else
        {
            m_parentObj1.SetActive(false);
            m_parentObj2.SetActive(true);
        }
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
