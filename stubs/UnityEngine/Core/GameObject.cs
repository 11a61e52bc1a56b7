// Part of the Unity engine stand-in (not Unity's code): GameObject, its components, activation and searches.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;
        bool active = true;
        string objectTag = "Untagged";

        public GameObject(string name) : this(name, Array.Empty<Type>()) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            isAsset = Runtime.creatingAssets;
            Attach(new Transform());
            if (!isAsset) Runtime.roots.Add(this);
            foreach (var c in components) AddComponent(c);
        }

        internal GameObject(string name, bool asset, Transform transform)
        {
            this.name = name;
            isAsset = asset;
            Attach(transform);
        }

        void Attach(Component c)
        {
            c.owner = this;
            components.Add(c);
            c.OnAddedToGameObject();
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        /// <summary>
        /// Any string is accepted as a tag. Unity throws if the tag is not defined in the project's
        /// tags, and CompareTag logs an error for an undefined tag.
        /// </summary>
        public string tag { get => objectTag; set => objectTag = value; }
        /// <summary>
        /// Any int is stored. Unity accepts only layers 0 to 31 and logs an error for any other
        /// value.
        /// </summary>
        public int layer { get; set; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool IsLive => !destroyed && !transform.root.gameObject.isAsset && activeInHierarchy;

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool wasLive = IsLive;
            active = value;
            bool live = IsLive;
            if (wasLive && !live) Runtime.Deactivated(this);
            else if (!wasLive && live) Runtime.Activated(this);
        }

        public bool CompareTag(string tag) => objectTag == tag;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(RectTransform))
            {
                if (transform is RectTransform rt) return rt;
                var r = new RectTransform { owner = this };
                transform.ReplaceWith(r);
                components[0].destroyed = true;
                components[0] = r;
                return r;
            }
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
            var c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            if (IsLive && !Runtime.deferAwake) Runtime.Awaken(c);
            return c;
        }

        internal void AttachClone(Component c) => Attach(c);

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>() => Collect<T>(false, false).ToArray();
        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            var all = Collect<T>(true, includeInactive);
            return all.Count > 0 ? all[0] : default;
        }
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => Collect<T>(true, includeInactive).ToArray();
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy) continue;
                var c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }

        List<T> Collect<T>(bool children, bool includeInactive)
        {
            var list = new List<T>();
            Walk(this, go =>
            {
                foreach (var c in go.components) if (!c.destroyed && c is T t) list.Add(t);
            }, children, includeInactive, true);
            return list;
        }

        static void Walk(GameObject go, Action<GameObject> act, bool children, bool includeInactive, bool first)
        {
            if (!first && !includeInactive && !go.activeSelf) return;
            if (first && children && !includeInactive && !go.activeInHierarchy) return;
            act(go);
            if (!children) return;
            foreach (var ch in go.transform.children.ToArray()) Walk(ch.gameObject, act, true, includeInactive, false);
        }

        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour mb && !c.destroyed) received |= Runtime.Invoke(mb, methodName, value, true);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                var parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                foreach (var r in Runtime.roots)
                    if (r.name == parts[0] && r.activeInHierarchy)
                    {
                        var t = parts.Length > 1 ? r.transform.Find(parts[1]) : r.transform;
                        if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                    }
                return null;
            }
            foreach (var go in Runtime.AllSceneObjects(false)) if (go.name == name) return go;
            return null;
        }
        /// <summary>
        /// An undefined tag gives an empty array in this stub; Unity throws for a tag that is not
        /// defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Runtime.AllSceneObjects(false).FindAll(go => go.objectTag == tag).ToArray();
    }
}
