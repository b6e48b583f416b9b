/*
 * A plain stand-in for Unity's UnityEngine.SceneManagement namespace, not Unity itself. There are
 * no scene files: LoadScene clears the scene and raises sceneLoaded, where the host builds it.
 */
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement {

    public struct Scene {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        // Every root object but those that DontDestroyOnLoad keeps is destroyed first.
        public static void LoadScene(string sceneName) {
            foreach (Transform root in Engine.roots.Where(r => !r.gameObject.kept).ToArray()) {
                Object.Destroy(root.gameObject);
            }
            sceneLoaded?.Invoke(new Scene { name = sceneName }, LoadSceneMode.Single);
        }
    }
}
