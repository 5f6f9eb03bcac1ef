/*
 * Bootstraps the game once per process and keeps the object alive across scene loads. The first
 * instance's Start sets frame rate and screen sleep, loads player data, creates persistent helper
 * objects, shows the loading panel and applies the daily refresh, then clears a static flag so
 * later instances skip setup. At runtime it routes Escape to quitting or the exit panel, and mutes
 * audio and saves whenever focus is lost or the app quits.
 */
using UnityEngine;
public class LoadGame : MonoBehaviour
{
    /// <summary>
    /// Static, so it is shared by every instance; only the first Start to run sees true.
    /// </summary>
    static bool m_bIsInit = true;
    UIBase m_loadingPanel = null;
    // Start is called before the first frame update
    void Start()
    {
        if (m_bIsInit)
        {
            Application.targetFrameRate = 120;
            Screen.sleepTimeout=SleepTimeout.NeverSleep;
            PlayerData.Instance.Load();

            GameObject obj = new GameObject("RefreshUpdateData");
            obj.AddComponent<RefreshUpdateData>();

            GameObject eventSystemObj = GameObject.Find("EventSystem");
            DontDestroyOnLoad(eventSystemObj);

            GameObject comObj = new GameObject("UICommunicator");
            comObj.AddComponent<UICommunicator>();

            m_loadingPanel = UIManage.Instance.GetLoadPanel("LoadingPanel");
            m_loadingPanel.Show();

            // When ZeroUpdateData returns true, the sign-in reward is flagged as available
            // (SignInPanel checks pShowSignIn == 1) and the change is saved at once.
            if (PlayerData.Instance.ZeroUpdateData())
            {
                PlayerData.Instance.pShowSignIn = 1;
                Debug.LogError("零点刷新");
                PlayerData.Instance.Save();
            }

            m_bIsInit = false;
            DontDestroyOnLoad(this.gameObject);
        }
    }
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape is ignored while the loading screen is up, and by later copies, which hold no
            // panel.
            if (m_loadingPanel == null || m_loadingPanel.gameObject.activeSelf)
            {
                return;
            }
            if(SystemCaller.Instance.QuitGameCtr() == 1)
            {
                SystemCaller.Instance.QuitGame();
            }
            else
            {
                UIManage.Instance.GetPanel("ExitPanel").Show();
            }
        }
    }
    private void OnApplicationFocus(bool focusStatus)
    {
        SEHAudioManager.Instance.MuteAllAudio(!focusStatus);
        // Saving here as well as in OnApplicationQuit writes progress each time the app goes to
        // the background.
        if (!focusStatus) {
            PlayerCreateMgr.Instance.ApplicationQuit();
            PlayerData.Instance.Save();
        }
    }
    private void OnApplicationQuit()
    {
        PlayerCreateMgr.Instance.ApplicationQuit();
        PlayerData.Instance.Save();
    }
}
