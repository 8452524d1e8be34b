// Stand-in for Unity's UnityEngine.SceneManagement (not the real engine): a scene is a name and its root objects; loading happens at the start of the next frame.
using System;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        internal Scene(string name) => this.name = name;

        public string name { get; }

        // Objects kept by DontDestroyOnLoad belong to no loaded scene.
        public GameObject[] GetRootGameObjects() => EngineLoop.RootObjects.Where(g => !g.dontDestroy).ToArray();
    }

    public static class SceneManager
    {
        static string active = "", pending;

        // Raised when a load is applied; the host builds the scene's objects here.
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName) => pending = sceneName;

        public static Scene GetActiveScene() => new Scene(active);

        // Applied by EngineLoop.Frame: the old scene's objects go, then sceneLoaded is raised.
        internal static void ApplyPending()
        {
            if (pending == null)
            {
                return;
            }
            active = pending;
            pending = null;
            foreach (GameObject g in new Scene(active).GetRootGameObjects())
            {
                EngineLoop.DestroyNow(g, false);
            }
            try
            {
                sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        internal static void Reset()
        {
            active = "";
            pending = null;
        }
    }
}
