// Stand-in for the Unity player loop: runs frames (scene loads, Start, coroutines, tweens, end of
// frame, destroys) and prints what the screen shows. Not part of Unity's API; host/ drives it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<GameObject> doomed = new List<GameObject>();
        internal static List<MonoBehaviour> unstarted = new List<MonoBehaviour>();
        internal static bool loading;
        internal const BindingFlags methods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static int frameCount;
        internal static double time;

        /// <summary>
        /// Each frame advances the clock by a fixed timeScale/fps step, 1/60 s when no target rate
        /// is set. In Unity, deltaTime is the measured time of the frame instead.
        /// </summary>
        public static int fps => Application.targetFrameRate > 0 ? Application.targetFrameRate : 60;

        /// <summary>An object outside the scene, as a prefab asset is: Instantiate makes live copies.</summary>
        public static GameObject prefab(string name) => new GameObject(name, false);

        internal static void print(GameObject go, string what)
        {
            if (go.live && !loading) Console.WriteLine("[" + path(go.transform) + "] " + what);
        }

        static string path(Transform t) => t.parent == null ? t.gameObject.name : path(t.parent) + "/" + t.gameObject.name;

        static void call(MonoBehaviour c, string method) =>
            c.GetType().GetMethod(method, methods, Type.EmptyTypes)?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);

        /// <summary>Brings each behaviour of the object and its children in line with whether it is
        /// live and active: Awake and OnEnable, or OnDisable with its coroutines stopped.</summary>
        internal static void refresh(GameObject go)
        {
            if (loading) return;
            bool on = go.live && !go.destroyed && go.activeInHierarchy;
            foreach (MonoBehaviour c in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (c.on == on) continue;
                c.on = on;
                if (on)
                {
                    if (!c.awoken)
                    {
                        c.awoken = true;
                        call(c, "Awake");
                    }
                    call(c, "OnEnable");
                    if (!c.started) unstarted.Add(c);
                }
                else
                {
                    call(c, "OnDisable");
                    c.StopAllCoroutines();
                }
            }
            foreach (Transform child in go.transform.children.ToArray()) refresh(child.gameObject);
        }

        internal static void destroyNow(GameObject go)
        {
            if (go.destroyed) return;
            var all = new List<GameObject>();
            collect(go, all);
            foreach (GameObject o in all) o.destroyed = true;
            refresh(go);
            foreach (GameObject o in all)
            {
                foreach (MonoBehaviour c in o.components.OfType<MonoBehaviour>().Where(c => c.awoken)) call(c, "OnDestroy");
                objects.Remove(o);
            }
            go.transform.attach(null);
        }

        static void collect(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform child in go.transform.children) collect(child.gameObject, all);
        }

        internal static void step(Coroutine c)
        {
            if (!c.routine.MoveNext())
            {
                c.done = true;
                return;
            }
            c.wait = c.routine.Current;
            c.frame = frameCount;
            if (c.wait is WaitForSeconds w) c.wake = time + w.seconds;
        }

        static void resume(Func<Coroutine, bool> ready)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && ready(c)) step(c);
        }

        public static void frame()
        {
            frameCount++;
            Time.deltaTime = Time.timeScale / fps;
            time += Time.deltaTime;
            SceneManager.carryOut();
            MonoBehaviour[] ready = unstarted.ToArray();
            unstarted.Clear();
            foreach (MonoBehaviour c in ready)
            {
                if (!c.on || c.started) continue;
                c.started = true;
                call(c, "Start");
            }
            resume(c => c.frame < frameCount && !(c.wait is WaitForEndOfFrame) && (!(c.wait is WaitForSeconds) || time >= c.wake - 1e-6));
            DG.Tweening.DOTween.update(Time.deltaTime);
            resume(c => c.wait is WaitForEndOfFrame);
            while (doomed.Count > 0)
            {
                GameObject[] gone = doomed.ToArray();
                doomed.Clear();
                foreach (GameObject go in gone) destroyNow(go);
            }
            coroutines.RemoveAll(c => c.done);
        }
    }
}
