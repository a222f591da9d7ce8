// Stand-in for UnityEngine.GameObject: components, active state, Find, SendMessage by name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeFlag = true, keepOnLoad, isTemplate;
        readonly Transform _transform;

        /// <summary>
        /// Takes any string, unlike Unity, which throws when the tag is not defined in the tag
        /// manager.
        /// </summary>
        public string tag = "Untagged";
        /// <summary>
        /// Takes any int, unlike Unity, which accepts only layers 0 to 31.
        /// </summary>
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            isTemplate = Player.buildingTemplate;
            _transform = (Transform)Attach(new Transform());
            if (!isTemplate) Player.objects.Add(this);
        }

        public Transform transform { get { return _transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeFlag; } }
        public bool activeInHierarchy { get { return activeFlag && !destroyed && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (activeFlag == value) return;
            activeFlag = value;
            Player.Refresh(this);
        }

        internal Component Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = Attach((Component)Activator.CreateInstance(type, true));
            if (c is MonoBehaviour mb && !isTemplate) Player.behaviours.Add(mb);
            if (!isTemplate) Player.Refresh(this, false);
            return c;
        }

        public T GetComponent<T>() { foreach (Component c in components) if (c is T t) return t; return default(T); }
        public Component GetComponent(Type type) { foreach (Component c in components) if (type.IsInstanceOfType(c)) return c; return null; }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            foreach (GameObject g in SelfAndDescendants())
                if (includeInactive || g.activeInHierarchy) list.AddRange(g.components.OfType<T>());
            return list.ToArray();
        }

        // Depth first: this object, then each child's subtree in order.
        internal IEnumerable<GameObject> SelfAndDescendants()
        {
            yield return this;
            foreach (Transform child in _transform.children.ToArray())
                foreach (GameObject g in child.gameObject.SelfAndDescendants()) yield return g;
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null); }
        public void SendMessage(string methodName, object value)
        {
            // Unity sends to every script on the object (enabled or not), but not to inactive objects.
            bool received = false;
            if (activeInHierarchy)
                foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToArray())
                    received |= mb.Message(methodName, value, true);
            if (!received)
                Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
        }

        // Active objects only, as in Unity; "A/B/C" is a path from a root object.
        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                foreach (GameObject g in Player.objects)
                    if (g.transform.parent == null && g.name == parts[0] && g.activeInHierarchy)
                    {
                        Transform t = g.transform.Find(parts[1]);
                        if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                    }
                return null;
            }
            foreach (GameObject g in Player.objects) if (g.name == name && g.activeInHierarchy) return g;
            return null;
        }
        /// <summary>
        /// An undefined tag gives an empty array here, unlike Unity, which throws for it.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Player.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }

        internal void DestroyNow()
        {
            if (destroyed) return;
            _transform.parent?.children.Remove(_transform);
            _transform.parentT = null;
            foreach (GameObject g in SelfAndDescendants().ToList())
            {
                foreach (Component c in g.components.ToArray()) c.Teardown();
                g.destroyed = true;
                Player.objects.RemoveAll(x => ReferenceEquals(x, g));
            }
        }
    }
}
