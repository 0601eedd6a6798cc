// Stand-in for the Unity engine: scenes that the host registers as code that builds them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static readonly List<(string name, Action build)> scenes = new List<(string name, Action build)>();
        private static int? pending;
        private static Scene active;

        /// <summary>Host: registers a scene under the next build index.</summary>
        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        /// <summary>Takes effect at the start of the next frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;

        public static Scene GetActiveScene() => active;

        /// <summary>Destroys every object not kept by DontDestroyOnLoad, then builds the scene.</summary>
        internal static void LoadPending()
        {
            if (pending is not int index)
                return;
            pending = null;
            foreach (GameObject go in GameObject.all.Where(go => !go.keepOnLoad).ToArray())
                go.DestroyNow();
            active = new Scene { buildIndex = index, name = scenes[index].name };
            scenes[index].build();
        }
    }
}
