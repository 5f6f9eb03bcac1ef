/*
 * Drives a loading bar while the game scene loads asynchronously. m_fFillAmount is the target on a
 * 0–100 scale and m_fCurFillAmount the shown value, which Update raises by one per frame until it
 * meets the target; AddFillAmount is how loaders add their share. Reaching 100 hides the panel,
 * starts background music if it is not playing, and shows GamePanel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class LoadingPanel : UIBase
{
    private AsyncOperation m_asyncOperation;

    private Image m_imageProgress;

    private float m_fFillAmount;
    private float m_fCurFillAmount;

    private GameObject m_zgObj;

    bool m_bIsLoadUI;

    public override void Init()
    {
        base.Init();
        m_imageProgress = transform.Find("ImageProgress").GetComponent<Image>();
        m_zgObj= transform.Find("zg").gameObject;
        m_bIsLoadUI = true;
    }
    public override void Show()
    {
        base.Show();

        m_fCurFillAmount = 0f;
        m_fFillAmount = 0f;
        m_imageProgress.fillAmount = 0f;
        // Trace without UI loading: 20 here, 50 in the else branch and 10 when the scene finishes
        // give 80, then ILoadRes adds 20 for 100. With UI loading, the shown value must reach 80
        // through other AddFillAmount calls first.
        AddFillAmount(20f);

        StartCoroutine(ILoadLevel());
        StartCoroutine(ILoadRes());

        if (m_bIsLoadUI)
        {
            m_zgObj.SetActive(true);
            List<string> lst = new List<string>() {"MainPanel","GamePanel","UnlockPanel","CareerPanel" ,
                "RecyclePanel","GuidePanel","GetMoneyPanel","SignInPanel","SettingPanel","ShopPanel","OffLinePanel","TipPanel","ExitPanel","AdvBGPanel"};
            StartCoroutine(UIManage.Instance.ILoadResPanel(lst));
        }
        else
        {
            m_zgObj.SetActive(false);
            AddFillAmount(50f);
        }
    }

    private IEnumerator ILoadRes()
    {
        while (true)
        {
            // Waits on the displayed value rather than the target, so the last 20 is added only
            // once the bar has visibly reached 80.
            if (m_fCurFillAmount >= 80f)
            {
                AddFillAmount(20f);
                yield break;
            }
            yield return 0;
        }
    }

    private IEnumerator ILoadLevel()
    {
        m_asyncOperation = SceneManager.LoadSceneAsync("GameScene");
        while (true)
        {
            if (m_asyncOperation.isDone)
            {
                AddFillAmount(10f);
                SEHAudioManager.Instance.AdvanceResLoad();
                yield break;
            }
            yield return 0;
        }
    }

    /// <summary>
    /// Later Show calls then skip loading the panel list; Init sets the flag back to true.
    /// </summary>
    public void CloseLoadUI()
    {
        m_bIsLoadUI = false;
    }

    private void SetFillAmount(float _value)
    {
        m_fFillAmount = _value;
    }

    public void AddFillAmount(float _value)
    {
        m_fFillAmount += _value;
    }

    public override void Hide()
    {
        base.Hide();
    }

    private void Update()
    {
        if (m_fCurFillAmount < m_fFillAmount)
        {
            m_fCurFillAmount ++;
        }
        // Dividing by 100 maps the 0–100 scale onto Image.fillAmount's 0–1 range.
        m_imageProgress.fillAmount = m_fCurFillAmount / 100;
        if(m_fCurFillAmount >= 100)
        {
            Hide();

            if (!SEHAudioManager.Instance.IsAudioPlaying("BGM"))
            {
                SEHAudioManager.Instance.PlayAudio("BGM", true, true, AudioType.BgMusic);
            }

            UIManage.Instance.GetPanel("GamePanel").Show();
        }
    }
}
