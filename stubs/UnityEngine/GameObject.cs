// Part of the stand-in for the Unity engine: GameObject (components, activation, scene membership).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform tr;
        [SerializeField] bool activeSelfField = true;
        internal bool isPrefab;      // part of a prefab (outside the scene)
        internal bool keepOnLoad;    // DontDestroyOnLoad on this root
        internal bool inScene;
        public int layer;
        /// <summary>
        /// Any string is accepted here, unlike Unity, which throws when a tag that is not defined
        /// in its tag list is assigned.
        /// </summary>
        public string tag = "Untagged";

        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool prefab, bool rect = false)
        {
            this.name = name;
            tr = rect ? new RectTransform() : new Transform();
            tr.go = this;
            this.components.Add(tr);
            isPrefab = prefab;
            Engine.Register(this);
        }

        public Transform transform { get { return tr; } }
        public bool activeSelf { get { return activeSelfField; } }
        public bool activeInHierarchy
        {
            get { return activeSelfField && !destroyed && (tr.par == null || tr.par.go.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (value == activeSelfField) return;
            var before = Engine.ActiveStates(this);
            activeSelfField = value;
            Engine.ApplyActiveChanges(before);
        }

        internal void SetActiveRaw(bool value) { activeSelfField = value; }

        public T AddComponent<T>() where T : Component
        {
            Type t = typeof(T);
            if (t == typeof(RectTransform)) { tr.BecomeRect(); return (T)(Component)tr; }
            if (t == typeof(Transform)) return (T)(Component)tr;
            var c = (T)Activator.CreateInstance(t, true);
            c.go = this;
            components.Add(c);
            Engine.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (!c.destroyed && c is T) return (T)(object)c;
            return default(T);
        }
    }
}
