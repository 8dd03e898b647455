// Stand-in for Unity's player loop, which cannot run here: example/ and the tests drive the frames,
// the focus and the quitting that the engine would drive, and the loop calls the scripts' messages
// (Awake, OnEnable, Start, Update, OnDisable, OnDestroy, OnApplicationFocus) as Unity does.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static bool live; // false while a scene is built, until its first frame
        internal static Action pendingScene;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>The root objects of the loaded scene.</summary>
        public static GameObject[] Roots => roots.ToArray();

        /// <summary>One frame: a scene asked for is loaded; what is newly active gets Awake and
        /// OnEnable; then Start before a component's first Update, Update, coroutines and tweens.</summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            if (pendingScene != null)
            {
                var build = pendingScene;
                pendingScene = null;
                EndScene();
                build();
            }
            if (!live)
            {
                live = true;
                foreach (var root in roots.ToArray()) if (root.activeSelf) Enable(root);
            }
            var routines = coroutines.ToArray();
            var tweens = DG.Tweening.Tweener.running.ToArray();
            var behaviours = Active();
            foreach (var b in behaviours)
                if (!b.started && Alive(b)) { b.started = true; Call(b, "Start"); }
            foreach (var b in behaviours) if (b.started && Alive(b)) Call(b, "Update");
            foreach (var c in routines)
            {
                if (!coroutines.Contains(c)) continue;
                c.wait -= deltaTime;
                if (c.wait <= 1e-4f && !c.Next()) coroutines.Remove(c);
            }
            foreach (var t in tweens) t.Step(deltaTime);
        }

        /// <summary>Sends OnApplicationFocus to the active scripts.</summary>
        public static void Focus(bool focus)
        {
            foreach (var b in Active()) if (Alive(b)) Call(b, "OnApplicationFocus", focus);
        }

        /// <summary>Ends the scene and saves PlayerPrefs, as quitting does.</summary>
        public static void Quit()
        {
            EndScene();
            PlayerPrefs.Save();
        }

        static void EndScene()
        {
            foreach (var root in roots.ToArray()) Object.DestroyImmediate(root);
            coroutines.Clear();
            DG.Tweening.Tweener.running.Clear();
            live = false;
        }

        internal static void Enable(GameObject go)
        {
            foreach (var c in go.components.ToArray())
            {
                if (c is not MonoBehaviour b) continue;
                if (!b.awoken && go.activeInHierarchy) { b.awoken = true; Call(b, "Awake"); }
                if (!b.enabledCalled && go.activeInHierarchy) { b.enabledCalled = true; Call(b, "OnEnable"); }
            }
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.activeInHierarchy) Enable(child.gameObject);
        }

        // Deactivating an object also stops its scripts' coroutines.
        internal static void Disable(GameObject go)
        {
            foreach (var c in go.components.ToArray())
            {
                if (c is not MonoBehaviour b || !b.enabledCalled) continue;
                b.enabledCalled = false;
                coroutines.RemoveAll(r => r.owner == b);
                Call(b, "OnDisable");
            }
            foreach (var child in go.transform.children.ToArray()) Disable(child.gameObject);
        }

        internal static void Destroy(GameObject go)
        {
            foreach (var c in go.components.ToArray())
            {
                if (c is MonoBehaviour b && b.awoken) Call(b, "OnDestroy");
                c.destroyed = true;
            }
            go.destroyed = true;
            foreach (var child in go.transform.children.ToArray()) Destroy(child.gameObject);
        }

        static List<MonoBehaviour> Active()
        {
            var list = new List<MonoBehaviour>();
            foreach (var root in roots.ToArray()) Collect(root, list);
            return list;
        }

        static void Collect(GameObject go, List<MonoBehaviour> list)
        {
            if (!go.activeSelf) return;
            foreach (var c in go.components) if (c is MonoBehaviour b && b.enabledCalled) list.Add(b);
            foreach (var child in go.transform.children) Collect(child.gameObject, list);
        }

        static bool Alive(MonoBehaviour b) => b && b.enabledCalled && b.gameObject.activeInHierarchy;

        // As in Unity, a script's exception is logged and the loop goes on.
        static void Call(MonoBehaviour b, string message, params object[] args)
        {
            var key = (b.GetType(), message);
            if (!methods.TryGetValue(key, out var method))
                methods[key] = method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try { method?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args.Length == 0 ? null : args, null); }
            catch (Exception e) { Console.Error.WriteLine(e); }
        }
    }
}
