/*
 * A panel that may request a screen ad when opened, plus helpers that map world or screen
 * positions into this panel's local UI space and test whether a screen point hits any UI raycast
 * target.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class MainPanel : UIBase
{
    UIButton m_btnInGame;

    Camera m_camera3D;
    public override void Init()
    {
        base.Init();
        m_btnInGame = transform.Find("BtnInGame").gameObject.AddComponent<UIButton>();
        m_btnInGame.OnBindEventClick(ClickBtn);
    }

    public override void Show()
    {
        base.Show();
        // The ad is requested with placement id "1000" only when IsAdvTableScreen returns 1.
        if (SystemCaller.Instance.IsAdvTableScreen() == 1)
        {
            SystemCaller.Instance.ShowAdvTableScreen("1000");
        }
    }
    public override void Hide()
    {
        base.Hide();
    }

    public void  ClickBtn(GameObject _obj)
    {
    }

    void Update()
    {

    }

    /// <summary>
    /// 世界坐标转化 UI 坐标
    /// </summary>
    Vector2 WorldToUIPos(Vector3 _worldPos)
    {
        //  因为 UI 摄像机采用的方式是平行投影，这种方式投影出来的 UI 是2d的，所以不能使用世界坐标转换为屏幕坐标。
        // 这里使用主摄像机投影，所以要用主摄像机调用 WorldToScreenPoint() 即屏幕坐标。

        if (m_camera3D == null)
        {
            // Looked up by path on first use and cached in the field; if no object has that path,
            // Find returns null and the GetComponent call throws.
            m_camera3D = GameObject.Find("Camera/CameraFollow").GetComponent<Camera>();
        }

       
        // The implicit conversion to Vector2 drops z, the distance from the camera.
        Vector2 screenPos = m_camera3D.WorldToScreenPoint(_worldPos);
        Vector2 uiPos = new Vector2();
        RectTransformUtility.ScreenPointToLocalPointInRectangle(GetComponent<RectTransform>(), screenPos, UIManage.Instance.pCamera2D, out uiPos);
        // 上面的方法的意思将 屏幕坐标转换为Canvas的局部坐标系的 uiPos，方法有返回值，返回Bool值，在Canvas 矩形框内时返回true, 否则返回false 

        return uiPos;
    }

    /// <summary>
    /// 屏幕坐标转化 UI 坐标
    /// </summary>
    Vector2 ScreenToUIPos(Vector3 _worldPos)
    {
        Vector2 uiPos = new Vector2();
        RectTransformUtility.ScreenPointToLocalPointInRectangle(GetComponent<RectTransform>(), _worldPos, UIManage.Instance.pCamera2D, out uiPos);
        // 上面的方法的意思将 屏幕坐标转换为Canvas的局部坐标系的 uiPos，方法有返回值，返回Bool值，在Canvas 矩形框内时返回true, 否则返回false 

        return uiPos;
    }
    bool IsPointerOverUIObject(Vector3 _pos)
    {
        PointerEventData eventData = new PointerEventData(EventSystem.current);   // 当前事件
        eventData.position = new Vector2(_pos.x, _pos.y);    // 设置为传入的屏幕坐标
        List<RaycastResult> results = new List<RaycastResult>();   // 碰撞结果列表
        // RaycastAll queries every active raycaster of the current EventSystem, and a single hit
        // from any of them makes the result true.
        EventSystem.current.RaycastAll(eventData, results);     // 击中目标放置列表
        return results.Count > 0;    // 获取击中物体并进行判断，返回bool
    }
}
