// Stand-in for the Unity engine: GameObject and Component.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset, keptOnLoad;
        bool activeState = true;
        string objectTag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.Register(this);
        }

        public Transform transform { get; }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string is accepted as a tag here, while Unity throws for a tag not defined in the
        /// project's tag list.
        /// </summary>
        public string tag { get { return objectTag; } set { objectTag = value; } }
        public int layer { get; set; }
        public bool activeSelf { get { return activeState; } }
        public bool activeInHierarchy { get { return activeState && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeState = value;
            if (!was && activeInHierarchy) Engine.Activated(this);
        }
        public bool CompareTag(string tag) { return objectTag == tag; }

        internal bool Live { get { return !destroyed && !isAsset && activeInHierarchy; } }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            Engine.Added(c);
            return c;
        }

        public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
        /// <summary>
        /// Inactive objects and inactive children are searched here too, while Unity's overload
        /// without arguments skips inactive objects.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>(GetComponents<T>());
            foreach (Transform child in transform.children)
                if (!child.destroyed) found.AddRange(child.gameObject.GetComponentsInChildren<T>());
            return found.ToArray();
        }

        public static GameObject Find(string name) { return Engine.Objects().FirstOrDefault(g => g.name == name); }
        public static GameObject FindWithTag(string tag) { return Engine.Objects().FirstOrDefault(g => g.tag == tag); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.Objects().Where(g => g.tag == tag).ToArray(); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        internal override string GetName() { return gameObject.name; }
        internal override void SetName(string value) { gameObject.name = value; }
        internal virtual bool IsEnabled { get { return true; } }

        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
        public bool CompareTag(string tag) { return gameObject.tag == tag; }
    }

    public class Behaviour : Component
    {
        bool enabledState = true;
        public bool enabled { get { return enabledState; } set { enabledState = value; } }
        internal override bool IsEnabled { get { return enabledState; } }
        public bool isActiveAndEnabled { get { return enabledState && gameObject.activeInHierarchy; } }
    }
}
