// Stand-in for Unity's Resources, AsyncOperation and ResourceRequest (UnityEngine) and SceneManager
// (UnityEngine.SceneManagement). Prefabs and scenes are the ones registered through EngineHost.

namespace UnityEngine
{
    #region Resources

    /// <summary>
    /// Loads what EngineHost registered: a path's prefab handle. Load&lt;T&gt; gives a blank Texture2D
    /// or AudioClip named after the path (missing art); anything else is null.
    /// </summary>
    public static class Resources
    {
        public static Object Load(string _path) => Engine.LoadPrefab(_path);

        public static T Load<T>(string _path) where T : Object
        {
            if (typeof(T) == typeof(Texture2D)) { return new Texture2D { name = _path } as T; }
            if (typeof(T) == typeof(AudioClip)) { return new AudioClip(_path, 1f) as T; }
            return null;
        }

        /// <summary>Done at once.</summary>
        public static ResourceRequest LoadAsync(string _path) => new ResourceRequest { asset = Load(_path), isDone = true };
    }

    #endregion

    #region async operations

    /// <summary>Something loading in the background; isDone once finished.</summary>
    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    /// <summary>A Resources.LoadAsync in progress; asset is the loaded object.</summary>
    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    #endregion
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Scene loads happen at the end of the frame (see EngineHost).</summary>
    public static class SceneManager
    {
        public static void LoadScene(string _sceneName) => Engine.RequestScene(_sceneName, null);

        /// <summary>isDone turns true when the scene has been built at the end of the frame.</summary>
        public static AsyncOperation LoadSceneAsync(string _sceneName)
        {
            AsyncOperation op = new AsyncOperation();
            Engine.RequestScene(_sceneName, op);
            return op;
        }
    }
}
