/*
 * A prerogative shop entry. SetLock shows exactly one of two child groups, and both buttons share
 * one click handler that tells them apart by comparing the clicked GameObject.
 */
using UnityEngine;

public class ShopPrerogItem : MonoBehaviour
{
    public int m_iLevel;
    public GameObject m_parentObj1;
    public GameObject m_parentObj2;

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
    /// Locked shows m_parentObj1; unlocked shows m_parentObj2.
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
