/*
 * Tutorial overlay that dims the screen through its background material and lets input through
 * only where a step allows it. Show pauses the game and resets every hand, button and pass-through
 * setting. A SetGuide call after Show then sets the material's _Origin vector, the hint text, and
 * either a pass-through target, a disabled background raycast or one of its own buttons. The
 * Guide6 and GuideUFO buttons close the overlay, update PlayerData and resume the game.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class GuidePanel : UIBase, ICanvasRaycastFilter
{
    /// <summary>
    /// Control whose screen rect is excluded from this overlay's hit testing; while null, the
    /// overlay blocks everywhere.
    /// </summary>
    private GameObject m_penetrateObj;//穿透按钮
    private RawImage m_rawImage;
    private Material m_material;
    private Text m_text;
    private GameObject m_handImage1;
    private GameObject m_handImage2;
    private GameObject m_handImage3;
    private GameObject m_handImage8;
    private GameObject m_handImageGetMoney;
    private UIButton m_btnGuide6, m_btnGuideUFO;

    public override void Init()
    {
        base.Init();

        m_rawImage = transform.Find("BG").GetComponent<RawImage>();
        // SetGuide calls write the _Origin vector on this material.
        m_material = m_rawImage.material;
        m_text = transform.Find("Text").GetComponent<Text>();
        m_handImage1 = transform.Find("HandImage1").gameObject;
        m_handImage2 = transform.Find("HandImage2").gameObject;
        m_handImage3 = transform.Find("HandImage3").gameObject;
        m_handImage8 = transform.Find("HandImage8").gameObject;
        m_handImageGetMoney = transform.Find("HandImageGetMoney").gameObject;

        m_btnGuide6 = transform.Find("Guide6").gameObject.AddComponent<UIButton>();
        m_btnGuide6.isScale = false;
        // Bound to pointer-down rather than click, with isScale off.
        m_btnGuide6.OnBindEventDown(ClickBtn);

        m_btnGuideUFO= transform.Find("GuideUFO").gameObject.AddComponent<UIButton>();
        m_btnGuideUFO.isScale = false;
        m_btnGuideUFO.OnBindEventDown(ClickBtn);
    }

    private void Update()
    {
        
    }

    private void ClickBtn(GameObject _obj)
    {
        if (m_btnGuide6.gameObject == _obj)
        {
            Hide();
            // Closing step 6 moves the tutorial to 7, where GamePanel waits for EnoughExp.
            PlayerData.Instance.pGuide = 7;
            GlobalMgr.Instance.pStopGame = false;
        }else if(m_btnGuideUFO.gameObject == _obj)
        {
            Hide();
            PlayerData.Instance.pGuideUFO = 0;
            GlobalMgr.Instance.pStopGame = false;
        }
    }

    /// <summary>
    /// Pauses the game and clears every state a previous SetGuide may have left, so each SetGuide
    /// starts from the same baseline.
    /// </summary>
    public override void Show()
    {
        base.Show();
        GlobalMgr.Instance.pStopGame = true;
        m_handImage1.SetActive(false);
        m_handImage2.SetActive(false);
        m_handImage3.SetActive(false);
        m_handImage8.SetActive(false);
        m_handImageGetMoney.SetActive(false);
        m_rawImage.raycastTarget = true;
        m_penetrateObj = null;
        m_btnGuide6.gameObject.SetActive(false);
        m_btnGuideUFO.gameObject.SetActive(false);
    }

    public override void Hide()
    {
        base.Hide();
    }

    /// <summary>
    /// Unity asks this filter during raycasts against this panel's graphics. Returning false lets
    /// the pointer through, so only points inside m_penetrateObj's rect reach the control
    /// underneath.
    /// </summary>
    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        //这个事件处理是否透过过当前UI拦截的。
        if (m_penetrateObj == null)
            return true;

        return !RectTransformUtility.RectangleContainsScreenPoint(m_penetrateObj.GetComponent<RectTransform>(), sp, eventCamera);
    }

    public void SetGuide1(GameObject _penetrateObj)
    {
        m_penetrateObj = _penetrateObj;
        m_material.SetVector("_Origin", new Vector4(0,-330,400,53));
        m_text.text = "点击快捷购买机甲";
        m_handImage1.SetActive(true);
    }

    public void SetGuide2()
    {
        m_material.SetVector("_Origin", new Vector4(0, -230, 1300, 135));
        // With the background no longer a raycast target, every click passes through during this
        // step.
        m_rawImage.raycastTarget = false;

        m_text.text = "同等级的机甲可合成";
        m_handImage2.SetActive(true);
    }

    public void SetGuide3()
    {
        m_material.SetVector("_Origin", new Vector4(0, -179, 1300, 218));
        m_rawImage.raycastTarget = false;
        m_text.text = "拖动机甲到战斗区域";
        m_handImage3.SetActive(true);
    }

    public void SetGuide6()
    {
        // An all-zero _Origin, with the Guide6 button enabled to catch the tap that ends the step.
        m_material.SetVector("_Origin", new Vector4(0, 0, 0, 0));
        m_btnGuide6.gameObject.SetActive(true);
        m_text.text = "自动瞄准打不过？试试手动瞄准";
    }

    public void SetGuide8(GameObject _penetrateObj)
    {
        m_penetrateObj = _penetrateObj;
        m_material.SetVector("_Origin", new Vector4(-429, 282, 400, 53));
        m_text.text = string.Empty;
        m_handImage8.SetActive(true);
    }

    public void SetGuide8_2(GameObject _penetrateObj)
    {
        m_penetrateObj = _penetrateObj;
        m_material.SetVector("_Origin", new Vector4(310, 104, 481, 72));
        m_text.text = string.Empty;
        m_handImage8.SetActive(false);
    }

    public void SetGuideGetMoney(GameObject _penetrateObj)
    {
        m_penetrateObj = _penetrateObj;
        m_material.SetVector("_Origin", new Vector4(509, 280, 278, 87));
        m_text.text = "打不过的砖块会被回收，钱不够记得来看看";
        m_handImageGetMoney.SetActive(true);
    }

    public void SetGuideUFO()
    {
        m_material.SetVector("_Origin", new Vector4(452, 175, 374, 149));
        m_btnGuideUFO.gameObject.SetActive(true);
        m_text.text = "飞行物会造成机甲战斗力下降！连续点击破坏飞行物！";
    }
}
