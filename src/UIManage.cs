/*
 * A lazily created singleton owns the UI camera, its canvas and the loaded panels. The constructor
 * instantiates the UICamera and EventSystem prefabs from Resources/UI and keeps both across scene
 * loads. Panels enter the name-keyed dictionary through GetLoadPanel, which loads synchronously,
 * or through the ILoadResPanel coroutine. GetPanel and ResetParent then find them by that name,
 * and ClearUI destroys them all. ILoadResPanel reports progress to the panel registered as
 * LoadingPanel, so that panel has to be loaded first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UI管理器
/// </summary>
public class UIManage
{
    private static UIManage mInstance = null;

    //ui摄像机
    private Camera m_camera2D;
    private Canvas m_canvas;
    private RectTransform m_canvasRT;

    private Dictionary<string, UIBase> m_dicUIBase;
    private string m_strPath = "UI/";

    public Camera pCamera2D { get { return m_camera2D; } }
    public Canvas pCanvas { get { return m_canvas; } }
    public RectTransform pCanvasRT { get { return m_canvasRT; } }

    public static UIManage Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new UIManage();
            }
            return mInstance;
        }
    }


    public UIManage()
    {
        GameObject go = GameObject.Instantiate(Resources.Load(m_strPath + "UICamera")) as GameObject;
        go.name = "UICamera";
        go.transform.position = new Vector3(0, 100f, 0);
        m_camera2D = go.GetComponent<Camera>();
        GameObject.DontDestroyOnLoad(m_camera2D.gameObject);

        m_dicUIBase = new Dictionary<string, UIBase>();

        // The canvas is expected as the camera prefab's first child, and panels are parented under
        // it.
        m_canvas = m_camera2D.transform.GetChild(0).GetComponent<Canvas>();
        m_canvasRT = m_canvas.GetComponent<RectTransform>();

        GameObject goEvent = GameObject.Instantiate(Resources.Load(m_strPath + "EventSystem")) as GameObject;
        GameObject.DontDestroyOnLoad(goEvent);
    }

    /// <summary>
    /// 加载ui
    /// </summary>
    public IEnumerator ILoadResPanel(List<string> _lstUIName)
    {
        if (_lstUIName.Count == 0)
        {
            ((LoadingPanel)GetPanel("LoadingPanel")).AddFillAmount(50);
        }

        int iFinsihCount = 0;
        // The loading bar's remaining 50 units are split evenly: five panels add 10 each, and an
        // empty list adds all 50 at once.
        float fFillAmount = 50f / _lstUIName.Count;
        List<ResourceRequest> lstResourceRequest = new List<ResourceRequest>();
        for (int i = 0; i < _lstUIName.Count; i++)
        {
            lstResourceRequest.Add(Resources.LoadAsync(m_strPath + _lstUIName[i]));
        }

        // All loads start together, and this loop polls once per frame until every request reports
        // done.
        while (true)
        {
            iFinsihCount = 0;
            for (int i = 0; i < lstResourceRequest.Count; i++)
            {
                if (lstResourceRequest[i].isDone)
                {
                    iFinsihCount++;
                }
            }
            if (iFinsihCount >= lstResourceRequest.Count)
            {
                for (int i = 0; i < lstResourceRequest.Count; i++)
                {
                    // Each panel is instantiated under the canvas, initialized, hidden and
                    // registered under its requested name, and the coroutine then waits one frame
                    // before the next. A name already in the dictionary makes Add throw.
                    GameObject gameObj = GameObject.Instantiate(lstResourceRequest[i].asset) as GameObject;
                    gameObj.name = _lstUIName[i];
                    gameObj.transform.SetParent(m_canvas.transform);
                    RectTransform rt = gameObj.GetComponent<RectTransform>();
                    rt.anchoredPosition3D = Vector3.zero;
                    rt.sizeDelta = new Vector2(0, 0);
                    gameObj.transform.localScale = Vector3.one;

                    UIBase uib = gameObj.GetComponent<UIBase>();
                    uib.Init();
                    gameObj.SetActive(false);
                    m_dicUIBase.Add(_lstUIName[i], uib);

                    //ui分帧
                    yield return null;
                    ((LoadingPanel)GetPanel("LoadingPanel")).AddFillAmount(fFillAmount);
                }

                break;
            }

            yield return null;
        }        
    }

    /// <summary>
    /// 得到ui面板
    /// </summary>
    public UIBase GetPanel(string _uiName)
    {
        if (m_dicUIBase.ContainsKey(_uiName))
        {
            return m_dicUIBase[_uiName];
        }
        return null;
    }


    /// <summary>
    /// 得到加载ui
    /// </summary>
    public UIBase GetLoadPanel(string _uiName = "LoadingPanel")
    {
        // Returns the cached panel if present. Otherwise it loads the panel synchronously, or
        // returns null when the prefab is missing. Unlike the coroutine path, the new panel keeps
        // whatever active state the prefab has.
        if (!m_dicUIBase.ContainsKey(_uiName))
        {

            UnityEngine.Object objPrefab = Resources.Load(m_strPath + _uiName);
            if (objPrefab == null)
            {
                return null;
            }
            if (m_camera2D == null)
            {
                m_camera2D = UnityEngine.GameObject.Find("UICamera").GetComponent<UnityEngine.Camera>();
            }

            GameObject go = GameObject.Instantiate(objPrefab) as GameObject;
            go.name = _uiName;
            go.transform.SetParent(m_canvas.transform);
            RectTransform rt = go.GetComponent<RectTransform>();
            rt.anchoredPosition3D = Vector3.zero;
            rt.sizeDelta = new Vector2(0, 0);
            go.transform.localScale = Vector3.one;

            UIBase uib = go.GetComponent<UIBase>();
            uib.Init();
            m_dicUIBase.Add(_uiName, uib);
            return uib;
        }
        return m_dicUIBase[_uiName];
    }

    /// <summary>
    /// 按ui名找UI上的组件
    /// </summary>
    public T Get<T>(string _uiName)
    {
        return default(T);
    }


    /// <summary>
    /// 重置父物体
    /// </summary>
    public void ResetParent(string _uiName)
    {
        // Detaching and then re-attaching makes the panel the canvas's last child, so it is drawn
        // above its siblings. A name that is not registered throws KeyNotFoundException.
        m_dicUIBase[_uiName].transform.SetParent(null);
        m_dicUIBase[_uiName].transform.SetParent(m_camera2D.transform.GetChild(0));
        RectTransform rt = m_dicUIBase[_uiName].GetComponent<RectTransform>();
        rt.anchoredPosition3D = Vector3.zero;
        rt.sizeDelta = new Vector2(0, 0);
    }

    /// <summary>
    /// 清空ui
    /// </summary>
    public void ClearUI()
    {
        // Destroys every registered panel, LoadingPanel included; the camera, canvas and
        // EventSystem remain.
        foreach (UIBase ui in m_dicUIBase.Values)
        {
            GameObject.Destroy(ui.gameObject);
        }
        m_dicUIBase.Clear();
    }
}
