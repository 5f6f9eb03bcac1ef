/*
 * Unlock popup: Show pauses the game through GlobalMgr's stop flag, plays the unlock sound and
 * restarts a timer. While the panel is active, Update spins the light image and hides the panel
 * after 3 seconds, and a button click also hides it. SetLevel fills in the level's name and image.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockPanel : UIBase
{
    private float m_fTime = 0;

    private Text m_nameText;
    private Image m_progress1;
    private Image m_progress2;
    private UIButton m_btn;
    private RectTransform m_lightImageRT;
    private RawImage m_mechaImage;

    public override void Init()
    {
        base.Init();

        m_nameText = transform.Find("NameText").GetComponent<Text>();
        m_progress1 = transform.Find("Progress1").GetComponent<Image>();
        m_progress2 = transform.Find("Progress2").GetComponent<Image>();
        // The button component is added here, so Init must run only once per panel.
        m_btn = transform.Find("Btn").gameObject.AddComponent<UIButton>();
        m_btn.OnBindEventClick(ClickBtn);
        m_lightImageRT = transform.Find("LightImage").GetComponent<RectTransform>();
        m_mechaImage = transform.Find("MechaImage").GetComponent<RawImage>();
    }

    public override void Show()
    {
        base.Show();

        GlobalMgr.Instance.pStopGame = true;
        SEHAudioManager.Instance.PlayAudio("Unlock", false, true, AudioType.Sound);
        m_fTime = 0;
    }

    public override void Hide()
    {
        base.Hide();

        // During that guide step the stop flag stays set and the guide panel takes over; otherwise
        // hiding resumes the game.
        if (PlayerData.Instance.pGuide == 2 && PlayerData.Instance.pGuideFinish == 1)
        {
            GuidePanel panel = (GuidePanel)UIManage.Instance.GetPanel("GuidePanel");
            panel.Show();
            panel.SetGuide3();
            ((GamePanel)UIManage.Instance.GetPanel("GamePanel")).SetLockBtn(true);
        }
        else
        {
            GlobalMgr.Instance.pStopGame = false;
        }
    }

    public void SetLevel(int _level)
    {
        m_nameText.text = "等级" + _level;
        m_progress1.fillAmount = 0.5f;
        m_progress2.fillAmount = 0.5f;
        // The texture comes from Resources by level, for example UIImage/feiji3 for level 3.
        m_mechaImage.texture = Resources.Load<Texture2D>("UIImage/feiji" + _level);
    }

    private void ClickBtn(GameObject _obj)
    {
        Hide();
    }

    private void Update()
    {
        m_fTime += Time.deltaTime;
        if (m_fTime >= 3)
        {
            Hide();
        }

        m_lightImageRT.Rotate(Vector3.forward * 30 * Time.deltaTime);
    }
}
