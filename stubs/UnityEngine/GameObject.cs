// Stand-in for the Unity engine (not Unity's code): GameObject.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform tr;
        internal bool selfActive = true;
        string objectTag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            EngineLoop.Register(this);
            tr = (Transform)AddComponent(typeof(Transform), true);
        }

        internal void Check()
        {
            if (destroyed)
                throw new MissingReferenceException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
        }

        public Transform transform { get { Check(); return tr; } }
        public GameObject gameObject => this;
        /// <summary>
        /// Any string is accepted as a tag here, unlike Unity, which throws for a tag not defined
        /// in the project.
        /// </summary>
        public string tag { get => objectTag; set => objectTag = value; }
        public int layer { get; set; }

        public bool activeSelf => selfActive;

        public bool activeInHierarchy
        {
            get
            {
                for (var t = tr; t != null; t = t.parentT)
                    if (!t.go.selfActive) return false;
                return true;
            }
        }

        public bool active { get => activeInHierarchy; set => SetActive(value); }

        /// <summary>
        /// SetActive only stores the flag here, whereas Unity also sends OnEnable or OnDisable to
        /// the object's behaviours.
        /// </summary>
        public void SetActive(bool value) { Check(); selfActive = value; }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T), true);

        internal Component AddComponent(Type type, bool initFields)
        {
            Check();
            var c = (Component)Cloner.CreateInstance(type);
            c.go = this;
            components.Add(c);
            if (initFields) Cloner.InitNulls(c, type, 0);
            EngineLoop.Register(c);
            return c;
        }

        public T GetComponent<T>()
        {
            Check();
            foreach (var c in components)
                if (c is T t) return t;
            return default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            Check();
            var found = new List<T>();
            Gather(this, includeInactive, found);
            return found.ToArray();
        }

        static void Gather<T>(GameObject g, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !g.activeInHierarchy) return;
            foreach (var c in g.components)
                if (c is T t) found.Add(t);
            foreach (var child in g.tr.children) Gather(child.go, includeInactive, found);
        }

        public static GameObject Find(string name)
        {
            foreach (var g in EngineLoop.objects)
                if (!g.destroyed && g.name == name && g.activeInHierarchy) return g;
            return null;
        }
    }
}
