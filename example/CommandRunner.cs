// The example's command runner: the typed commands (wait, click, press, move, release, key, focus,
// quit, show) run against the game; used by the program and by the tests in-process.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Runs the example's typed commands, one a line, against the running game; the program and the
/// tests both drive the game through it. Game time runs only in `wait`; press, move, release and
/// key run one frame each so the engine sees the edge.
/// <code>
/// wait S | click Panel/path | press X Z | move X Z | release | key escape | focus on|off | quit | show
/// </code>
/// </summary>
public class CommandRunner
{
    #region public parameter

    public const int FRAMES_PER_SECOND = 60;
    public const int ATTACK_SLOT_COUNT = 5;
    public const int AWAIT_SLOT_COUNT = 10;

    /// <summary>
    /// True once the game has quit (the `quit` command, the exit dialog, end of input).
    /// </summary>
    public bool pIsQuit { get { return EngineHost.pIsQuit; } }

    #endregion

    #region private parameter

    private float m_fMouseX;
    private float m_fMouseZ;

    #endregion

    #region public function

    /// <summary>
    /// Registers the placeholder scenes and prefabs with the engine.
    /// </summary>
    public static void RegisterAll()
    {
        PlaceholderScenes.Register();
        PlaceholderPrefabs.Register();
        PlaceholderPanels.Register();
    }

    /// <summary>
    /// Registers everything and loads FlashScene, as the program does; the returned runner takes
    /// the commands.
    /// </summary>
    public static CommandRunner Boot()
    {
        RegisterAll();
        EngineHost.LoadFirstScene("FlashScene");
        return new CommandRunner();
    }

    /// <summary>
    /// Runs one command line and returns what it prints: lines ending in '\n', or "" when nothing.
    /// </summary>
    public string Run(string _line)
    {
        string[] aryWords = _line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (aryWords.Length == 0)
        {
            return string.Empty;
        }
        if (pIsQuit)
        {
            return "the game has quit\n";
        }

        string strArg = aryWords.Length > 1 ? aryWords[1] : null;
        float fX, fZ;
        switch (aryWords[0])
        {
            case "wait":
                if (aryWords.Length == 2 && TryNumber(strArg, out float fSeconds) && fSeconds >= 0)
                {
                    return Wait(fSeconds);
                }
                break;
            case "click":
                if (aryWords.Length == 2)
                {
                    return Click(strArg);
                }
                break;
            case "press":
            case "move":
                if (aryWords.Length == 3 && TryNumber(aryWords[1], out fX) && TryNumber(aryWords[2], out fZ))
                {
                    m_fMouseX = fX;
                    m_fMouseZ = fZ;
                    return Mouse(true);
                }
                break;
            case "release":
                if (aryWords.Length == 1)
                {
                    return Mouse(false);
                }
                break;
            case "key":
                if (aryWords.Length == 2 && strArg == "escape")
                {
                    EngineHost.PressKey(KeyCode.Escape);
                    EngineHost.Frame();
                    return string.Empty;
                }
                break;
            case "focus":
                if (aryWords.Length == 2 && (strArg == "on" || strArg == "off"))
                {
                    EngineHost.SetFocus(strArg == "on");
                    return string.Empty;
                }
                break;
            case "quit":
                if (aryWords.Length == 1)
                {
                    return Quit();
                }
                break;
            case "show":
                if (aryWords.Length == 1)
                {
                    return Show();
                }
                break;
        }
        return "wrong command: " + _line.Trim() + " (wait S | click Panel/path | press X Z | move X Z | release | key escape | focus on|off | quit | show)\n";
    }

    /// <summary>
    /// Quits the game (OnApplicationQuit saves), as `quit` and the end of input do.
    /// </summary>
    public string Quit()
    {
        if (!pIsQuit)
        {
            Application.Quit();
        }
        return string.Empty;
    }

    /// <summary>
    /// The state as `show` prints it: save data, global flags, fighters by slot, enemies and items,
    /// then one line a showing panel with its showing Texts.
    /// </summary>
    public string Show()
    {
        StringBuilder sb = new StringBuilder();
        PlayerData data = PlayerData.Instance;
        sb.Append("money=").Append(data.pMoney).Append(" diamond=").Append(data.pDiamond)
            .Append(" grading=").Append(data.pGrading).Append(" exp=").Append(data.pExp)
            .Append(" unlock=").Append(data.pUnlockPlaneLevel).Append(" guide=").Append(data.pGuide)
            .Append(" guideFinish=").Append(data.pGuideFinish).Append(" saved=").Append(data.pSaveGetMoney)
            .Append(" login=").Append(data.pLogin).Append(" showSignIn=").Append(data.pShowSignIn)
            .Append(" guideGetMoney=").Append(data.pGuideGetMoney).Append(" guideUFO=").Append(data.pGuideUFO).Append('\n');

        GlobalMgr global = GlobalMgr.Instance;
        sb.Append("stop=").Append(global.pStopGame).Append(" fireRate=").Append(global.pFireRate)
            .Append(" auto=").Append(global.pAutoCompound).Append(" subAttack=").Append(global.pSubAttack).Append('\n');

        string[] aryAttack = Slots(ATTACK_SLOT_COUNT);
        string[] aryAwait = Slots(AWAIT_SLOT_COUNT);
        foreach (PlayerCompound player in EngineHost.FindAll<PlayerCompound>())
        {
            string[] arySlots = player.GetStatus() == PlayerCompound.Status.Attack ? aryAttack : aryAwait;
            int iPos = player.GetPosID();
            if (iPos >= 0 && iPos < arySlots.Length)
            {
                arySlots[iPos] = "L" + player.GetLevel();
            }
        }
        sb.Append("attack=").Append(string.Join(",", aryAttack)).Append(" await=").Append(string.Join(",", aryAwait)).Append('\n');

        sb.Append("enemies=").Append(EngineHost.FindAll<Ai>().Count)
            .Append(" ufo=").Append(EngineHost.FindAll<UFOItem>().Count > 0 ? "yes" : "no")
            .Append(" boxes=").Append(EngineHost.FindAll<BoxItem>().Count).Append('\n');

        // Asking UIManage before LoadGame has made the UI would make it early: look for its camera.
        if (GameObject.Find("UICamera") != null)
        {
            Transform canvas = UIManage.Instance.pCanvas.transform;
            for (int i = 0; i < canvas.childCount; i++)
            {
                Transform panel = canvas.GetChild(i);
                if (panel.gameObject.activeInHierarchy && panel.GetComponent<UIBase>() != null)
                {
                    sb.Append("panel ").Append(panel.name).Append(':');
                    AppendTexts(sb, panel, string.Empty);
                    sb.Append('\n');
                }
            }
        }
        return sb.ToString();
    }

    #endregion

    #region private function

    /// <summary>
    /// S seconds of frames, stopping early if the game quits.
    /// </summary>
    private string Wait(float _seconds)
    {
        int iFrames = (int)Math.Round(_seconds * FRAMES_PER_SECOND);
        for (int i = 0; i < iFrames && !pIsQuit; i++)
        {
            EngineHost.Frame();
        }
        return string.Empty;
    }

    /// <summary>
    /// Taps a showing UI object: pointer down, up, then click to each of its components that take
    /// them, as the EventSystem would.
    /// </summary>
    private string Click(string _target)
    {
        int iSlash = _target.IndexOf('/');
        string strPanel = iSlash < 0 ? _target : _target.Substring(0, iSlash);
        string strPath = iSlash < 0 ? string.Empty : _target.Substring(iSlash + 1);

        UIBase panel = GameObject.Find("UICamera") != null ? UIManage.Instance.GetPanel(strPanel) : null;
        if (panel == null)
        {
            return "no panel " + strPanel + " (not loaded)\n";
        }
        Transform target = strPath.Length == 0 ? panel.transform : panel.transform.Find(strPath);
        if (target == null)
        {
            return "no " + _target + " in " + strPanel + "\n";
        }
        if (!target.gameObject.activeInHierarchy)
        {
            return _target + " is not showing\n";
        }

        PointerEventData eventData = new PointerEventData(EventSystem.current);
        foreach (IPointerDownHandler handler in Handlers<IPointerDownHandler>(target.gameObject))
        {
            handler.OnPointerDown(eventData);
        }
        foreach (IPointerUpHandler handler in Handlers<IPointerUpHandler>(target.gameObject))
        {
            handler.OnPointerUp(eventData);
        }
        foreach (IPointerClickHandler handler in Handlers<IPointerClickHandler>(target.gameObject))
        {
            handler.OnPointerClick(eventData);
        }
        return string.Empty;
    }

    /// <summary>
    /// The finger at the last (X, Z), held or not, then one frame.
    /// </summary>
    private string Mouse(bool _held)
    {
        EngineHost.SetMouse(m_fMouseX, m_fMouseZ, _held);
        EngineHost.Frame();
        return string.Empty;
    }

    /// <summary>
    /// Each Text under _trans that is active in hierarchy, as " path=text" (path from the panel).
    /// </summary>
    private static void AppendTexts(StringBuilder _sb, Transform _trans, string _prefix)
    {
        for (int i = 0; i < _trans.childCount; i++)
        {
            Transform child = _trans.GetChild(i);
            string strPath = _prefix + child.name;
            Text text = child.GetComponent<Text>();
            if (text != null && child.gameObject.activeInHierarchy)
            {
                _sb.Append(' ').Append(strPath).Append('=').Append((text.text ?? string.Empty).Replace("\n", "\\n"));
            }
            AppendTexts(_sb, child, strPath + "/");
        }
    }

    /// <summary>
    /// The components of _go itself (not of its children) that are a T.
    /// </summary>
    private static List<T> Handlers<T>(GameObject _go) where T : class
    {
        List<T> lst = new List<T>();
        foreach (T handler in _go.GetComponentsInChildren<T>(true))
        {
            if ((handler as Component).gameObject == _go)
            {
                lst.Add(handler);
            }
        }
        return lst;
    }

    private static string[] Slots(int _count)
    {
        string[] ary = new string[_count];
        for (int i = 0; i < _count; i++)
        {
            ary[i] = "-";
        }
        return ary;
    }

    private static bool TryNumber(string _str, out float _value)
    {
        return float.TryParse(_str, NumberStyles.Float, CultureInfo.InvariantCulture, out _value);
    }

    #endregion
}
