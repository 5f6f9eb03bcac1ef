/*
 * Panel base: Init runs once after loading, Show re-parents through UIManage and activates, Hide
 * deactivates.
 */
using UnityEngine;

public class UIBase : MonoBehaviour
{
    protected bool m_bIsInit = false;

    public virtual void Init()
    {

    }

    public virtual void Show()
    {
        UIManage.Instance.ResetParent(gameObject.name);
        gameObject.SetActive(true);
    }

    public virtual void Hide()
    {
        gameObject.SetActive(false);
    }

}
