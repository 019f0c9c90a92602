// Stand-in for Unity's SceneManager (UnityEngine.SceneManagement): a load is carried out at the
// start of the next frame by the builder that host/ registered under the scene's name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        public static Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static List<(string name, LoadSceneMode mode)> pending = new List<(string, LoadSceneMode)>();

        public static bool isLoading => pending.Count > 0;

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => pending.Add((sceneName, mode));

        internal static void carryOut()
        {
            var loads = pending.ToArray();
            pending.Clear();
            foreach (var (name, mode) in loads)
            {
                if (mode == LoadSceneMode.Single)
                    foreach (GameObject go in Engine.objects.ToArray())
                        if (go.transform.parent == null && !go.kept) Engine.destroyNow(go);
                Console.WriteLine(mode == LoadSceneMode.Single ? "scene: " + name : "scene added: " + name);
                int first = Engine.objects.Count;
                Engine.loading = true;
                // An unknown scene name still unloads the scene and prints its line, with nothing
                // built. Unity logs an error and loads nothing.
                if (builders.TryGetValue(name, out Action build)) build();
                Engine.loading = false;
                foreach (GameObject go in Engine.objects.Skip(first).Where(o => o.transform.parent == null).ToArray()) Engine.refresh(go);
            }
        }
    }
}
