// Stand-in for the Unity engine (UnityEngine.dll), which cannot run here: only the members that
// the game's scripts call, and what example/ and the tests need to play the engine's part.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        // As in Unity, a destroyed object is false as a bool.
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        /// <summary>Clones a GameObject with its children and its components' field values; the
        /// clone's Awake and OnEnable run at once when it is active.</summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            // Only GameObjects can be cloned here, and the clone's components are shallow copies.
            // Their references still point into the original, whereas Unity remaps references
            // inside the cloned hierarchy to the clone.
            var copy = ((GameObject)(Object)original).Clone(parent);
            copy.name += "(Clone)";
            if (Engine.live && copy.activeInHierarchy) Engine.Enable(copy);
            return (T)(Object)copy;
        }

        /// <summary>Runs OnDisable and OnDestroy, then detaches the object.</summary>
        public static void DestroyImmediate(Object obj)
        {
            // Only a GameObject can be destroyed here, and any other Object throws an
            // InvalidCastException; Unity also destroys a single component.
            var go = (GameObject)obj;
            if (go.activeInHierarchy) Engine.Disable(go);
            Engine.Destroy(go);
            go.transform.SetParent(null);
        }

        /// <summary>The first one on an active object of the loaded scene.</summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var root in Engine.roots.ToArray())
            {
                var found = root.activeSelf ? root.GetComponentInChildren<T>() : null;
                if (found != null) return found;
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, enabledCalled, started;

        public static void print(object message) => Console.Error.WriteLine(message);

        /// <summary>Runs the routine up to its first yield now; the player loop goes on with it.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = this, routine = routine };
            if (coroutine.Next()) Engine.coroutines.Add(coroutine);
            return coroutine;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float wait;

        internal bool Next()
        {
            if (!routine.MoveNext()) return false;
            wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
            return true;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform, whereas Unity gives a new GameObject a plain
            // Transform.
            transform = new RectTransform { gameObject = this };
            components.Add(transform);
            Engine.roots.Add(this);
        }

        /// <summary>Awake on first activation, then OnEnable; OnDisable when it goes inactive.</summary>
        public void SetActive(bool value)
        {
            var was = activeInHierarchy;
            activeSelf = value;
            if (!Engine.live || was == activeInHierarchy) return;
            if (was) Engine.Disable(this);
            else Engine.Enable(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // The new component gets no Awake or OnEnable until its object is enabled by the
            // player loop; Unity runs them at once on an active object.
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T t) return t;
            return default;
        }

        /// <summary>Itself first, then its active children, depth first.</summary>
        public T GetComponentInChildren<T>()
        {
            var own = GetComponent<T>();
            if (own != null) return own;
            foreach (var child in transform.children)
            {
                if (!child.gameObject.activeSelf) continue;
                var found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default;
        }

        /// <summary>A path from a root, such as "UI/Shop/Knife Shop", over active objects.</summary>
        public static GameObject Find(string name)
        {
            // A name without '/' matches only a root, whereas Unity's GameObject.Find then
            // searches the whole hierarchy for an active object of that name.
            var parts = name.Split('/', 2);
            foreach (var root in Engine.roots)
            {
                if (root.name != parts[0] || !root.activeSelf) continue;
                var found = parts.Length == 1 ? root.transform : root.transform.Find(parts[1]);
                if (found != null && found.gameObject.activeInHierarchy) return found.gameObject;
            }
            return null;
        }

        internal GameObject Clone(Transform parent)
        {
            var copy = new GameObject(name) { activeSelf = activeSelf };
            copy.transform.SetParent(parent);
            copy.transform.localPosition = transform.localPosition;
            foreach (var c in components)
            {
                if (c is Transform) continue;
                var component = c.Copy();
                component.gameObject = copy;
                copy.components.Add(component);
            }
            foreach (var child in transform.children) child.gameObject.Clone(copy.transform);
            return copy;
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;

        public Transform parent { get => parentTransform; set => SetParent(value); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 position
        {
            // World position is just the sum of local positions up the parents; Unity also applies
            // each parent's rotation and scale.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public void SetParent(Transform newParent)
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            else Engine.roots.Remove(gameObject);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            else if (!destroyed) Engine.roots.Add(gameObject);
        }

        public void SetAsLastSibling()
        {
            parent.children.Remove(this);
            parent.children.Add(this);
        }

        /// <summary>A child by name, or a path of names such as "knifeBack/Icon"; inactive ones too.</summary>
        public Transform Find(string n)
        {
            var parts = n.Split('/', 2);
            foreach (var child in children)
                if (child.name == parts[0]) return parts.Length == 1 ? child : child.Find(parts[1]);
            return null;
        }
    }

    public class RectTransform : Transform { }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public class Sprite : Object { }

    public class Camera : Component { }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    /// <summary>The assets that a build would hold in a Resources folder; example/ adds them.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static void Add(string path, Object asset)
        {
            assets[path] = asset;
            if (asset is GameObject prefab) Engine.roots.Remove(prefab);
        }

        public static Object Load(string path, Type systemTypeInstance) =>
            assets.TryGetValue(path, out var asset) && systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
    }

    public static class RectTransformUtility
    {
        // There is no camera or canvas scaling here: a screen point is a world point.
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = screenPoint;
            return true;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
}
