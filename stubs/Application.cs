// Stand-in for Unity's Application, Time, PlayerPrefs, Screen, SleepTimeout and Debug (UnityEngine).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    #region Application

    /// <summary>The running application: quitting, frame rate setting and the save folder.</summary>
    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>The folder named by GAME_DATA_DIR, else save/ under the current folder.</summary>
        public static string persistentDataPath
        {
            get
            {
                string strDir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                return string.IsNullOrEmpty(strDir) ? Path.Combine(Directory.GetCurrentDirectory(), "save") : strDir;
            }
        }

        /// <summary>
        /// The quit path, now: OnApplicationQuit to every script of active objects, PlayerPrefs
        /// saved, then the engine stops running frames (EngineHost.pIsQuit).
        /// </summary>
        public static void Quit()
        {
            if (Engine.m_bIsQuit) { return; }
            Engine.Broadcast("OnApplicationQuit");
            PlayerPrefs.Save();
            Engine.m_bIsQuit = true;
        }
    }

    #endregion

    #region Time

    /// <summary>Game time: every frame lasts 1/60 second.</summary>
    public static class Time
    {
        /// <summary>Game time in seconds, kept in double so waits line up with whole frames.</summary>
        internal static double m_dTime;

        public static float deltaTime => 1f / 60f;

        internal static void BeginFrame() => m_dTime += deltaTime;

        internal static void ResetAll() => m_dTime = 0.0;
    }

    #endregion

    #region PlayerPrefs

    /// <summary>
    /// Saved key/value pairs, kept in memory and loaded on first use from PlayerPrefs.txt (one
    /// key=value a line) under Application.persistentDataPath; written by Save and at quit.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> m_dicValues;

        private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        private static Dictionary<string, string> Values
        {
            get
            {
                if (m_dicValues == null)
                {
                    m_dicValues = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string strLine in File.ReadAllLines(FilePath))
                        {
                            int iEq = strLine.IndexOf('=');
                            if (iEq > 0) { m_dicValues[strLine.Substring(0, iEq)] = strLine.Substring(iEq + 1); }
                        }
                    }
                }
                return m_dicValues;
            }
        }

        public static string GetString(string _key, string _defaultValue = "")
        {
            return Values.TryGetValue(_key, out string strValue) ? strValue : _defaultValue;
        }

        public static void SetString(string _key, string _value) => Values[_key] = _value;

        /// <summary>The stored value read as an int, else the default.</summary>
        public static int GetInt(string _key, int _defaultValue = 0)
        {
            return Values.TryGetValue(_key, out string strValue) && int.TryParse(strValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out int iValue) ? iValue : _defaultValue;
        }

        public static void SetInt(string _key, int _value) => Values[_key] = _value.ToString(CultureInfo.InvariantCulture);

        public static void DeleteKey(string _key) => Values.Remove(_key);

        /// <summary>Writes every pair to the file, creating the folder.</summary>
        public static void Save()
        {
            List<string> lstLines = new List<string>();
            foreach (KeyValuePair<string, string> pair in Values) { lstLines.Add(pair.Key + "=" + pair.Value); }
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, lstLines);
        }

        /// <summary>Drops the values in memory; the next use reads the file again.</summary>
        internal static void Forget() => m_dicValues = null;
    }

    #endregion

    #region Screen and Debug

    /// <summary>Display settings (only kept).</summary>
    public static class Screen
    {
        public static int sleepTimeout { get; set; }
    }

    /// <summary>Values for Screen.sleepTimeout.</summary>
    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    /// <summary>Writes log lines to standard error.</summary>
    public static class Debug
    {
        public static void LogWarning(object _message) => Console.Error.WriteLine("Warning: " + _message);

        public static void LogError(object _message) => Console.Error.WriteLine("Error: " + _message);
    }

    #endregion
}
