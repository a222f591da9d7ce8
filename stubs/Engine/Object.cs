// Stand-in for UnityEngine.Object: names, Unity's null semantics (a destroyed object == null), Destroy, Instantiate.
using System;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string _name = "";

        public virtual string name { get { return _name; } set { _name = value; } }

        public static bool operator ==(Object x, Object y)
        {
            bool xn = (object)x == null || x.destroyed, yn = (object)y == null || y.destroyed;
            if (xn || yn) return xn && yn;
            return ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) { return !(x == y); }
        public static implicit operator bool(Object o) { return (object)o != null && !o.destroyed; }
        public override bool Equals(object o) { return o == null ? destroyed : o is Object ob && this == ob; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return destroyed ? "null" : name + " (" + GetType().FullName + ")"; }

        // Unity destroys at the end of the current frame; outside a frame (a test or the example's prompt) at once.
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (!obj) return;
            if (t > 0f || Player.inFrame) Player.destroyQueue.Add(new Player.PendingDestroy { obj = obj, due = Time.now + t });
            else DestroyImmediate(obj);
        }
        public static void DestroyImmediate(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go) go.DestroyNow();
            else if (obj is Transform tr) Debug.LogError("Destroying the transform component is not allowed: " + tr.name);
            else if (obj is Component c) c.DestroyNow();
            else obj.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go) go.keepOnLoad = true;
        }

        /// <summary>
        /// Only a GameObject, or a component through its object, is copied; any other Object comes
        /// back as the same instance, where Unity would make a copy.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object { return (T)Prefab.Clone(original); }
    }

    // Field attributes the scripts put on serialized fields.
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
}
