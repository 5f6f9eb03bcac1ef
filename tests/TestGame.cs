using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The game keeps its state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, on a save of its own, with the engine and the game's
/// singletons forgotten first.
/// </summary>
public static class TestGame
{
    /// <summary>
    /// A save whose tutorial is over and whose day is today: no hint and no sign-in offer.
    /// </summary>
    public static string Played
    {
        get { return "pGuideFinish=0\npGuide=9\npGuideGetMoney=0\npGuideUFO=0\nZeroDate=" + DateTime.Now.ToString("yyyy-MM-dd") + "\n"; }
    }

    /// <summary>
    /// Boots the game on _save (PlayerPrefs lines, null for a new save) and runs it to the game
    /// screen.
    /// </summary>
    public static CommandRunner Start(string _save = null)
    {
        string strDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(strDir);
        if (_save != null)
        {
            File.WriteAllText(Path.Combine(strDir, "PlayerPrefs.txt"), _save);
        }
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", strDir);

        EngineHost.Reset();
        Type[] aryTypes = { typeof(UIManage), typeof(PlayerCreateMgr), typeof(AiCreateMgr), typeof(BulletCreateMgr),
            typeof(EffectCreateMgr), typeof(SingletonNoMono<GlobalMgr>), typeof(SingletonNoMono<PlayerData>) };
        foreach (Type type in aryTypes)
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
            {
                if (field.Name.Contains("Instance"))
                {
                    field.SetValue(null, null);
                }
            }
        }
        typeof(LoadGame).GetField("m_bIsInit", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, true);

        CommandRunner runner = CommandRunner.Boot();
        runner.Run("wait 5");
        return runner;
    }

    /// <summary>
    /// Starts a played save (plus _save lines) and closes the offline reward that greets it.
    /// </summary>
    public static CommandRunner StartPlayed(string _save = "")
    {
        CommandRunner runner = Start(Played + _save);
        runner.Run("click OffLinePanel/BG1/BtnReturn");
        return runner;
    }

    public static string SaveFile
    {
        get { return Path.Combine(Environment.GetEnvironmentVariable("GAME_DATA_DIR"), "PlayerPrefs.txt"); }
    }

    /// <summary>
    /// A finger drag on the world from (x0, z0) to (x1, z1).
    /// </summary>
    public static void Drag(CommandRunner _game, float _x0, float _z0, float _x1, float _z1)
    {
        _game.Run("press " + _x0 + " " + _z0);
        _game.Run("move " + _x1 + " " + _z1);
        _game.Run("release");
    }
}
