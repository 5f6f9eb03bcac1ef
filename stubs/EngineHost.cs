// Stand-in for the Unity editor/player that owns the engine: the host API through which the example
// program and the tests register scenes and prefabs, run frames and feed input (not a Unity API).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Drives the engine stand-in. Frame order: Time.deltaTime; mouse edges; OnMouseDown on a down
    /// edge; Start for scripts not started yet, then Update; coroutines; tweens; trigger checks;
    /// audio; due Destroys, then a pending scene load; key-down flags cleared.
    /// </summary>
    public static class EngineHost
    {
        #region registration

        /// <summary>A builder creates the scene's GameObjects with new GameObject(...).</summary>
        public static void RegisterScene(string _name, Action _build) => Engine.m_dicScenes[_name] = _build;

        /// <summary>A factory builds one fresh copy; Resources.Load(_path) then gives the prefab.</summary>
        public static void RegisterPrefab(string _path, Func<GameObject> _build) => Engine.m_dicPrefabs[_path] = _build;

        /// <summary>Builds the scene now (lifecycle deferred during the build, then Awake/OnEnable).</summary>
        public static void LoadFirstScene(string _name) => Engine.BuildScene(_name);

        #endregion

        #region running

        /// <summary>Runs one frame; does nothing once the application has quit.</summary>
        public static void Frame()
        {
            if (!Engine.m_bIsQuit) { Engine.RunFrame(); }
        }

        /// <summary>Screen point and whether the button is held; down/up edges are derived per frame.</summary>
        public static void SetMouse(float _x, float _y, bool _held)
        {
            Input.m_vMouse = new Vector3(_x, _y, 0f);
            Input.m_bHeld = _held;
        }

        /// <summary>GetKeyDown(_key) is true during the next frame only.</summary>
        public static void PressKey(KeyCode _key) => Input.m_setKeysDown.Add(_key);

        /// <summary>Sends OnApplicationFocus(_focus) to every script of active objects.</summary>
        public static void SetFocus(bool _focus) => Engine.Broadcast("OnApplicationFocus", _focus);

        /// <summary>True once Application.Quit has run.</summary>
        public static bool pIsQuit => Engine.m_bIsQuit;

        #endregion

        #region inspection and reset

        /// <summary>Components (or interfaces) on active objects, in creation order.</summary>
        public static List<T> FindAll<T>() where T : class
        {
            List<T> lst = new List<T>();
            foreach (GameObject go in Engine.m_lstObjects)
            {
                if (!go.activeInHierarchy) { continue; }
                foreach (Component comp in go.m_lstComponents)
                {
                    if (comp is T t) { lst.Add(t); }
                }
            }
            return lst;
        }

        /// <summary>
        /// Destroys everything (DontDestroyOnLoad objects too) without calling the game, and forgets
        /// scenes, prefabs, coroutines, tweens, input, trigger pairs, PlayerPrefs in memory and the
        /// quit flag; Time starts again at 0.
        /// </summary>
        public static void Reset() => Engine.ResetAll();

        #endregion
    }
}
