// Stand-in for Unity's object model (not the real engine): objects, game objects, components,
// transforms, scripts and their coroutines. PlayerLoop.cs runs them frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
        internal bool destroyed;

        internal virtual bool IsDestroyed => destroyed;

        /// <summary>
        /// Only a GameObject can be copied here, and a component argument throws
        /// InvalidCastException; Unity's Instantiate also accepts a component and returns the
        /// matching component on the copy.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var copy = ((GameObject)(Object)original).Clone(null);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.SetActive(((GameObject)(Object)original).activeSelf);
            return (T)(Object)copy;
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) => PlayerLoop.destroyed.Add(obj);

        /// <summary>
        /// Any object's root is kept here, whereas Unity keeps only root GameObjects, or components
        /// on them, and gives a warning for others.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) =>
            PlayerLoop.kept.Add(((target as Component)?.gameObject ?? (GameObject)target).Root);

        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object =>
            PlayerLoop.world.Where(g => includeInactive || g.activeInHierarchy)
                .SelectMany(g => g.components.Prepend<Object>(g)).OfType<T>().ToArray();

        // As Unity's: a destroyed object equals null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.IsDestroyed, bNull = b is null || b.IsDestroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// The instance is made with new T() and no Awake or OnEnable is sent, unlike Unity's
        /// CreateInstance.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public class Sprite : Object { }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform { get; }
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            PlayerLoop.world.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal GameObject Root => transform.parent == null ? this : transform.parent.gameObject.Root;

        /// <summary>
        /// Only Awake is sent on activation; OnEnable and OnDisable are never sent, as Unity would
        /// send them.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
            if (activeInHierarchy)
                AwakeAll();
        }

        void AwakeAll()
        {
            foreach (var script in components.OfType<MonoBehaviour>().ToArray())
                script.AwakeOnce();
            foreach (var child in transform.children.ToArray())
                if (child.gameObject.active)
                    child.gameObject.AwakeAll();
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (activeInHierarchy)
                (component as MonoBehaviour)?.AwakeOnce();
            return component;
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) =>
            PlayerLoop.world.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

        /// <summary>An inactive copy with copies of the components and children.</summary>
        internal GameObject Clone(Transform parent)
        {
            var copy = new GameObject(name) { tag = tag, active = false };
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            foreach (var component in components.Skip(1))
                copy.components.Add(component.CopyFor(copy));
            foreach (var child in transform.children)
                child.gameObject.Clone(copy.transform).active = child.gameObject.active;
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal override bool IsDestroyed => destroyed || gameObject.destroyed;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual Component CopyFor(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Behaviour : Component { }

    /// <summary>
    /// Positions compose through the parents' positions and scales; rotation is kept but not
    /// applied.
    /// </summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.TransformPoint(localPosition);
            set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 TransformPoint(Vector3 point) =>
            position + new Vector3(point.x * localScale.x, point.y * localScale.y, point.z * localScale.z);

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            var offset = point - position;
            return new Vector3(Divide(offset.x, localScale.x), Divide(offset.y, localScale.y), Divide(offset.z, localScale.z));
        }

        static float Divide(float value, float scale) => scale == 0 ? 0 : value / scale;

        public void SetParent(Transform newParent) => SetParent(newParent, true);

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            var world = position;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays)
                position = world;
        }

        public void Translate(Vector3 translation) => position = position + translation;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal override Component CopyFor(GameObject owner)
        {
            var copy = (MonoBehaviour)base.CopyFor(owner);
            copy.awoken = copy.started = false;
            return copy;
        }

        internal void AwakeOnce()
        {
            if (awoken)
                return;
            awoken = true;
            PlayerLoop.Send(this, "Awake");
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = this, routine = routine };
            PlayerLoop.coroutines.Add(coroutine);
            PlayerLoop.Step(coroutine);
            return coroutine;
        }
    }

    public class YieldInstruction { }

    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double wakeTime;
        internal int steppedFrame;
    }

    /// <summary>Counts game time.</summary>
    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// This has no isDone, progress or completion, unlike Unity's AsyncOperation.
    /// </summary>
    public class AsyncOperation : YieldInstruction { }
}
