// Stand-in for Unity's prefab assets and Instantiate: reads the ".prefab" text form and makes live copies with fields bound by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Prefab
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        // One line an object, two spaces of indentation a level: "Name: Type, Type", "Name:", "-Name: ..." starts inactive.
        internal static GameObject Parse(string[] lines, string path)
        {
            GameObject root = null;
            List<GameObject> stack = new List<GameObject>();
            Player.buildingTemplate = true;
            try
            {
                foreach (string raw in lines)
                {
                    string line = raw.Replace("\t", "  ").TrimEnd();
                    string body = line.TrimStart(' ');
                    if (body.Length == 0 || body.StartsWith("#")) continue;
                    int depth = (line.Length - body.Length) / 2;
                    int colon = body.IndexOf(':');
                    string objName = (colon < 0 ? body : body.Substring(0, colon)).Trim();
                    bool inactive = objName.StartsWith("-");
                    if (inactive) objName = objName.Substring(1);
                    GameObject go = new GameObject(objName);
                    go.activeFlag = !inactive;
                    if (colon >= 0)
                        foreach (string typeName in body.Substring(colon + 1).Split(',').Select(s => s.Trim()).Where(s => s.Length > 0))
                        {
                            Type t = Resolve(typeName);
                            if (t == null || !typeof(Component).IsAssignableFrom(t)) Debug.LogError("Prefab " + path + ": unknown component type " + typeName);
                            else if (t != typeof(Transform)) go.AddComponent(t);
                        }
                    if (depth == 0 || stack.Count == 0) { if (root == null) root = go; else go.transform.SetParent(root.transform, false); stack.Clear(); stack.Add(go); continue; }
                    depth = Math.Min(depth, stack.Count);
                    stack.RemoveRange(depth, stack.Count - depth);
                    go.transform.SetParent(stack[depth - 1].transform, false);
                    stack.Add(go);
                }
            }
            finally { Player.buildingTemplate = false; }
            return root;
        }

        // Full type names across the loaded assemblies; global types by their plain name.
        static Type Resolve(string name)
        {
            lock (types)
            {
                if (types.TryGetValue(name, out Type t)) return t;
                t = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name, false)).FirstOrDefault(x => x != null)
                    ?? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType("UnityEngine." + name, false)).FirstOrDefault(x => x != null);
                return types[name] = t;
            }
        }

        internal static Object Clone(Object original)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) return original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = Copy(source, null, map);
            copy.name = source.name + "(Clone)";
            List<GameObject> all = copy.SelfAndDescendants().ToList();
            foreach (KeyValuePair<Object, Object> kv in map.ToList())
                if (kv.Key is Component from) CopyFields(from, (Component)kv.Value, map);
            // Unity has no such step, since its prefabs keep their serialized references; these
            // templates fill public fields from object names on each copy.
            if (source.isTemplate)
                foreach (GameObject g in all)
                    foreach (Component c in g.components) Bind(c, all);
            foreach (GameObject g in all)
                foreach (Component c in g.components) if (c is MonoBehaviour mb) Player.behaviours.Add(mb);
            Player.Refresh(copy);
            return map[original];
        }

        static GameObject Copy(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            go.activeFlag = src.activeFlag;
            map[src] = go;
            map[src.transform] = go.transform;
            if (parent != null) { go.transform.parentT = parent; parent.children.Add(go.transform); }
            foreach (Component c in src.components)
                if (!(c is Transform)) map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType(), true));
            foreach (Transform child in src.transform.children) Copy(child.gameObject, go.transform, map);
            return go;
        }

        static IEnumerable<FieldInfo> Serialized(Type t)
        {
            for (; t != null && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute))) yield return f;
        }

        // Copies what Unity would save (public and [SerializeField] fields); references inside the copied tree point into the copy.
        static void CopyFields(Component from, Component target, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Serialized(target.GetType()))
            {
                Type ft = f.FieldType;
                bool list = ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>);
                // Values, strings, objects, arrays and lists are saved by Unity; other references stay the new instance's own.
                if (!ft.IsValueType && ft != typeof(string) && !typeof(Object).IsAssignableFrom(ft) && !ft.IsArray && !list) continue;
                object v = f.GetValue(from);
                if (v is Object o) v = map.TryGetValue(o, out Object m) ? m : o;
                else if (v is Array arr) { Array a = (Array)arr.Clone(); for (int i = 0; i < a.Length; i++) if (a.GetValue(i) is Object e && map.TryGetValue(e, out Object me)) a.SetValue(me, i); v = a; }
                else if (list && v != null)
                {
                    IList l = (IList)Activator.CreateInstance(v.GetType());
                    foreach (object e in (IList)v) l.Add(e is Object eo && map.TryGetValue(eo, out Object me) ? me : e);
                    v = l;
                }
                f.SetValue(target, v);
            }
        }

        // A public GameObject / Component field (or an array of either) takes the objects named like the field.
        static void Bind(Component c, List<GameObject> all)
        {
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                Type ft = f.FieldType, et = ft.IsArray ? ft.GetElementType() : ft;
                if (et != typeof(GameObject) && !typeof(Component).IsAssignableFrom(et)) continue;
                List<Object> hits = new List<Object>();
                foreach (GameObject g in all.Where(g => g.name == f.Name))
                {
                    Object hit = et == typeof(GameObject) ? g : g.GetComponent(et);
                    if (hit != null) hits.Add(hit);
                }
                if (hits.Count == 0) continue;
                if (!ft.IsArray) { f.SetValue(c, hits[0]); continue; }
                Array a = Array.CreateInstance(et, hits.Count);
                for (int i = 0; i < hits.Count; i++) a.SetValue(hits[i], i);
                f.SetValue(c, a);
            }
        }
    }
}
