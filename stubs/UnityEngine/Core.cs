// Stand-in for the Unity engine (UnityEngine): objects, components, the hierarchy, and MonoBehaviour's
// messages and coroutines, just enough for the game's scripts to run here. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Returns only the name; Unity's Object.ToString also puts the type in brackets after it.
        /// </summary>
        public override string ToString() => name;

        /// <summary>Destroys a GameObject with everything under it at once.</summary>
        public static void Destroy(Object obj) => ((GameObject)obj).DestroyNow();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here; in Unity a GameObject made this way gets a
            // plain Transform.
            transform = Attach(new RectTransform());
            Host.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            T component = Attach(new T());
            if (component is MonoBehaviour behaviour && activeInHierarchy) behaviour.Activate();
            return component;
        }

        T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour) Host.behaviours.Add(behaviour);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive) =>
            Tree(this, includeInactive).SelectMany(g => g.components.OfType<T>()).ToArray();

        /// <summary>This object and those under it, in hierarchy order; inactive ones only when asked.</summary>
        static IEnumerable<GameObject> Tree(GameObject root, bool includeInactive)
        {
            yield return root;
            foreach (Transform child in root.transform.children.ToList())
                if (includeInactive || child.gameObject.activeSelf)
                    foreach (GameObject g in Tree(child.gameObject, includeInactive)) yield return g;
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            HierarchyChanged(was);
        }

        /// <summary>Sends Awake/OnEnable or OnDisable where a change made this part of the tree (in)active.</summary>
        internal void HierarchyChanged(bool was)
        {
            bool now = activeInHierarchy;
            if (was == now) return;
            foreach (GameObject g in Tree(this, false))
                foreach (MonoBehaviour behaviour in g.components.OfType<MonoBehaviour>().ToList())
                    if (now) behaviour.Activate(); else behaviour.Deactivate();
        }

        internal void DestroyNow()
        {
            if (destroyed) return;
            SetActive(false);
            transform.SetParent(null);
            foreach (GameObject g in Tree(this, true).ToList())
            {
                g.destroyed = true;
                Host.objects.Remove(g);
                foreach (MonoBehaviour behaviour in g.components.OfType<MonoBehaviour>()) behaviour.Destroyed();
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }
        public Vector3 localPosition { get; set; }
        public Vector3 position
        {
            // Only the parent's position is added, and its rotation and scale are ignored, though
            // Unity applies them: a child at local (1, 0) under a parent at (10, 0) scaled 2 is at
            // (11, 0) here and at (12, 0) in Unity.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }
        /// <summary>
        /// Stored as given and not combined with the parent's rotation, whereas Unity's rotation is
        /// the world rotation.
        /// </summary>
        public Quaternion rotation { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 world = position;
            bool was = gameObject.activeInHierarchy;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays) position = world;
            gameObject.HierarchyChanged(was);
        }
    }

    /// <summary>Every object here is UI: its rect is centred on its position.</summary>
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }

        /// <summary>Bottom-left, top-left, top-right, bottom-right.</summary>
        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            // Corners assume a centred pivot and no rotation or scale, where Unity uses the pivot
            // and the full transform: position (512, 512) with size (1024, 256) gives x from 0 to
            // 1024 and y from 384 to 640.
            Vector3 p = position;
            float w = sizeDelta.x / 2, h = sizeDelta.y / 2;
            fourCornersArray[0] = new Vector3(p.x - w, p.y - h, p.z);
            fourCornersArray[1] = new Vector3(p.x - w, p.y + h, p.z);
            fourCornersArray[2] = new Vector3(p.x + w, p.y + h, p.z);
            fourCornersArray[3] = new Vector3(p.x + w, p.y - h, p.z);
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                EnabledChanged();
            }
        }

        internal virtual void EnabledChanged() { }
    }

    public class MonoBehaviour : Behaviour
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        bool awoken, live;
        internal bool started;

        internal bool Running => live && enabled;

        internal void Activate()
        {
            if (live) return;
            live = true;
            if (!awoken)
            {
                awoken = true;
                Send("Awake");
            }
            if (enabled) Send("OnEnable");
        }

        internal void Deactivate()
        {
            if (!live) return;
            live = false;
            if (enabled) Send("OnDisable");
            foreach (Coroutine c in Host.coroutines.Where(c => c.owner == this)) c.stopped = true;
        }

        internal void Destroyed()
        {
            Deactivate();
            if (awoken) Send("OnDestroy");
            Host.behaviours.Remove(this);
        }

        internal override void EnabledChanged()
        {
            if (live) Send(enabled ? "OnEnable" : "OnDisable");
        }

        /// <summary>Calls the message's method, found on this class or a base class, private ones too.</summary>
        internal void Send(string message)
        {
            for (Type type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(message, Any | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    // An exception thrown by the message reaches the caller; Unity logs such an
                    // exception and carries on with other scripts.
                    method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
                    return;
                }
            }
        }

        public Coroutine StartCoroutine(IEnumerator routine) => Begin(routine, null);

        public Coroutine StartCoroutine(string methodName, object value) =>
            gameObject.activeInHierarchy
                ? Begin((IEnumerator)GetType().GetMethod(methodName, Any).Invoke(this, BindingFlags.DoNotWrapExceptions, null, new[] { value }, null), methodName)
                : Begin(null, methodName);

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in Host.coroutines.Where(c => c.owner == this && c.name == methodName)) c.stopped = true;
        }

        Coroutine Begin(IEnumerator routine, string methodName)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine { owner = this, name = methodName, routine = routine };
            Host.coroutines.Add(coroutine);
            coroutine.Resume();
            return coroutine;
        }

        public static void print(object message) => Debug.Log(message);
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal string name;
        internal IEnumerator routine;
        internal bool stopped;
        int frame;
        double resumeAt;

        /// <summary>null or 0 waits a frame; WaitForSeconds waits game time.</summary>
        internal bool Ready => !stopped && Time.frameCount > frame && Time.timeAsDouble + Host.Epsilon >= resumeAt;

        internal void Resume()
        {
            if (!routine.MoveNext())
            {
                stopped = true;
                return;
            }
            frame = Time.frameCount;
            // Only WaitForSeconds is told apart: any other yielded value, a Coroutine included,
            // waits a single frame, whereas Unity waits for a yielded Coroutine to finish.
            resumeAt = routine.Current is WaitForSeconds wait ? Time.timeAsDouble + wait.seconds : 0;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class ScriptableObject : Object { }
}
