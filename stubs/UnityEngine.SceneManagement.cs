// Stand-in for Unity's scene manager (UnityEngine.SceneManagement): example/ registers how each
// scene is built, as a build's scene list would hold it.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        public static void Register(string sceneName, Action build) => scenes[sceneName] = build;

        /// <summary>At the next frame the current scene ends and this one is built. An unknown name
        /// is logged as an error, as in Unity, and nothing is loaded.</summary>
        public static void LoadScene(string sceneName)
        {
            if (scenes.TryGetValue(sceneName, out var build)) Engine.pendingScene = build;
            else Console.Error.WriteLine("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
        }
    }
}
