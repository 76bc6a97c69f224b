// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform, RectTransform): only what the game's scripts call, plus the
// few host-facing members the example and tests use. The lifecycle itself runs in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }

    public class Object
    {
        internal bool destroyed;
        public string name;

        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aDead = !a, bDead = !b;
            if (aDead || bDead) return aDead && bDead;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other is null && !this;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => Host.Instantiate(original, position, rotation);

        public static void Destroy(Object obj, float t = 0) => Host.Destroy(obj, t);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component c ? c.gameObject : target as GameObject;
            if (go != null) go.transform.Root.gameObject.keep = true;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object
            => Host.Live.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, keep, prefab;
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject(string name = "GameObject") : this(name, false) { }

        /// <summary>Host-facing: a UI object gets a RectTransform.</summary>
        public GameObject(string name, bool ui)
        {
            this.name = name;
            transform = ui ? new RectTransform() : new Transform();
            Attach(transform);
            Host.Objects.Add(this);
        }

        internal bool IsPrefab => prefab || transform.parent != null && transform.parent.gameObject.IsPrefab;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Host.SyncTree(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            Attach(c);
            Host.Sync(c);
            return c;
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            c.name = name;
            components.Add(c);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get => isEnabled;
            set { if (isEnabled == value) return; isEnabled = value; Host.Sync(this); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
        public void StopAllCoroutines() => Host.StopCoroutines(this);
        public void Invoke(string methodName, float time) => Host.Invoke(this, methodName, time);
        public void CancelInvoke() => Host.CancelInvoke(this);
        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        internal Transform Root => parent == null ? this : parent.Root;

        /// <summary>
        /// Unity's SetParent keeps the world position by default, but this stub keeps
        /// localPosition, so the world position moves with the new parent.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers);
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get => localPosition;
            // The anchored position is the local position here; Unity measures it from the anchors
            // and pivot, which this stub does not model.
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }
}
