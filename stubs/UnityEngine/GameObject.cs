// Stands in for UnityEngine.GameObject: a named holder of components with an active state, always with a Transform.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, prefab;
        bool _active = true;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            EngineHost.objects.Add(this);
            Attach(new Transform());
            foreach (var t in components) AddComponent(t);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => _active;
        public bool activeInHierarchy => !destroyed && _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        // A RectTransform added takes the place of the plain Transform.
        internal void Attach(Component c)
        {
            c.gameObject = this;
            if (c is RectTransform r && components.Count > 0) { r.Replace(transform); components[0] = r; }
            else components.Add(c);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform) && transform is RectTransform) return transform;
            var c = (Component)Activator.CreateInstance(type);
            Attach(c);
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var need in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                    if (need != null && GetComponent(need) == null) AddComponent(need);
            Lifecycle.Added(c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        /// <summary>
        /// Destroyed components drop out of lookups at once, because Destroy acts immediately here;
        /// in Unity they are still found until the frame ends.
        /// </summary>
        public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !activeInHierarchy) return default(T);
            var own = GetComponent<T>();
            return own != null ? own : transform.children.Select(c => c.gameObject.GetComponentInChildren<T>(includeInactive)).FirstOrDefault(c => c != null);
        }
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
                if (t.gameObject.activeInHierarchy && t.GetComponent<T>() != null) return t.GetComponent<T>();
            return default(T);
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            _active = value;
            if (was != activeInHierarchy) Lifecycle.ActiveChanged(this, !was);
        }

        internal override void DestroyNow()
        {
            foreach (var child in transform.children.ToArray()) child.gameObject.DestroyNow();
            if (activeInHierarchy) Lifecycle.ActiveChanged(this, false);
            foreach (var c in components.ToArray()) { Lifecycle.Destroyed(c); c.destroyed = true; }
            transform.parent?.children.Remove(transform);
            destroyed = true;
            EngineHost.objects.Remove(this);
        }
    }
}
