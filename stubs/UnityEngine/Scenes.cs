// Stand-in for the Unity engine's scene loading and quitting: the host in example/ lays out the
// scene that LoadScene asks for, and ends its loop once Quit is called.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The loaded scene's objects.
        public static readonly List<GameObject> objects = new List<GameObject>();
        // The scene to lay out before the next frame, or null.
        public static string sceneToLoad;

        public static void LoadScene(string sceneName) => sceneToLoad = sceneName;
    }
}

namespace UnityEngine
{
    public static class Application
    {
        public static bool quitRequested;

        public static void Quit() => quitRequested = true;
    }
}

// The scripts name it; nothing in it is used.
namespace UnityEngine.UI { }
