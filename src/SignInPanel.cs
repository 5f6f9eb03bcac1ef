/*
 * Daily sign-in panel. Show marks each day item claimed or unclaimed from pLogin and offers the
 * claim button only when pShowSignIn is 1, which is set at the daily refresh. Claiming advances
 * pLogin, marks that day and grants diamonds chosen by the new pLogin, then saves. The game stays
 * paused while the panel is open, and the guide state decides whether Hide lifts the pause.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class SignInPanel : UIBase
{
    UIButton m_btnReturn;
    UIButton m_btnGet;
    GameObject m_textObj;
    Text m_diamondText;
    /// <summary>
    /// Serialized list of day items; claiming indexes it directly, so its length must exceed every
    /// pLogin value reached.
    /// </summary>
    public List<SignInItem>  m_lstItems;
    public override void Init()
    {
        base.Init();
        m_btnReturn = transform.Find("BG1/BtnReturn").gameObject.AddComponent<UIButton>();
        m_btnReturn.OnBindEventClick(ClickBtn);
        m_btnGet = transform.Find("BG1/BtnGet").gameObject.AddComponent<UIButton>();
        m_btnGet.OnBindEventClick(ClickBtn);

        m_textObj = transform.Find("BG1/Text").gameObject;

        m_diamondText = transform.Find("DiamondParent/Text").GetComponent<Text>();
    }

    public override void Show()
    {
        base.Show();

        GlobalMgr.Instance.pStopGame = true;

        for(int i=0;i< m_lstItems.Count;i++)
        {
            // Items after index pLogin show as unclaimed, and index pLogin and below as finished;
            // for example, pLogin 2 finishes items 0–2.
            if (PlayerData.Instance.pLogin < i)
            {
                m_lstItems[i].Init();
            }
            else
            {
                m_lstItems[i].Finish();
            }
        }

        if(PlayerData.Instance.pShowSignIn == 1)
        {
            m_textObj.SetActive(false);
            m_btnGet.gameObject.SetActive(true);
        }
        else
        {
            m_textObj.SetActive(true);
            m_btnGet.gameObject.SetActive(false);
        }
    }
    public override void Hide()
    {
        base.Hide();

        // When pGuideFinish is 1, the pause is lifted only at guide step 4, which also moves the
        // guide to step 5; otherwise the pause is always lifted.
        if (PlayerData.Instance.pGuideFinish == 1)
        {
            if (PlayerData.Instance.pGuide == 4)
            {
                PlayerData.Instance.pGuide = 5;
                GlobalMgr.Instance.pStopGame = false;
            }
        }
        else
        {
            GlobalMgr.Instance.pStopGame = false;
        }
    }

    void ClickBtn(GameObject _obj)
    {
        if(m_btnReturn.gameObject == _obj)
        {
            Hide();
        }
        else if (m_btnGet.gameObject==_obj)
        {
            PlayerData.Instance.pShowSignIn = 0;
            m_textObj.SetActive(true);
            m_btnGet.gameObject.SetActive(false);

            // The increment comes before both the item lookup and the reward switch. Example:
            // pLogin 1 becomes 2, item 2 is marked finished and 10 diamonds are added; values
            // above 6 match no case and add nothing.
            PlayerData.Instance.pLogin ++;
            m_lstItems[PlayerData.Instance.pLogin].Finish();

            switch (PlayerData.Instance.pLogin)
            {
                case 0:
                    {
                        PlayerData.Instance.pDiamond += 3;
                    }
                    break;
                case 1:
                    {
                        PlayerData.Instance.pDiamond += 7;
                    }
                    break;
                case 2:
                    {
                        PlayerData.Instance.pDiamond += 10;
                    }
                    break;
                case 3:
                    {
                        PlayerData.Instance.pDiamond += 15;
                    }
                    break;
                case 4:
                    {
                        PlayerData.Instance.pDiamond += 20;
                    }
                    break;
                case 5:
                    {
                        PlayerData.Instance.pDiamond += 30;
                    }
                    break;
                case 6:
                    {
                        PlayerData.Instance.pDiamond += 40;
                    }
                    break;
            }
            PlayerData.Instance.Save();

            SEHAudioManager.Instance.PlayAudio("Award", false, true, AudioType.Sound);
        }
    }

    void Update()
    {
        // Refreshed every frame, so a claimed reward appears at once.
        m_diamondText.text = PlayerData.Instance.pDiamond.ToString();
    }
}
