// Stand-in for UnityEngine.MonoBehaviour: messages by name (private methods too), coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, isOn;
        static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();

        // Methods of that name declared on the script's own classes (not on MonoBehaviour and above).
        internal static MethodInfo[] Methods(Type type, string name)
        {
            lock (methodCache)
            {
                if (methodCache.TryGetValue((type, name), out MethodInfo[] found)) return found;
                List<MethodInfo> list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) list.Add(m);
                return methodCache[(type, name)] = list.ToArray();
            }
        }

        internal bool HasMethod(string name) { return Methods(GetType(), name).Length > 0; }

        // Calls the named method if the script has it; an IEnumerator result runs as a coroutine,
        // except for Invoke, which (as in Unity) only calls the method.
        internal bool Message(string name, object arg, bool hasArg, bool coroutine = true)
        {
            MethodInfo[] ms = Methods(GetType(), name);
            if (ms.Length == 0) return false;
            MethodInfo m = ms[0];
            foreach (MethodInfo x in ms) if (x.GetParameters().Length == (hasArg ? 1 : 0)) { m = x; break; }
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
            object result = Player.Guard(() => m.Invoke(this, args));
            // Any message that returns an IEnumerator runs as a coroutine here, Update and Awake
            // included, while Unity refuses coroutines for Awake, OnEnable, Update and some other
            // messages.
            if (coroutine && result is IEnumerator e) StartCoroutine(e);
            return true;
        }

        public Coroutine StartCoroutine(IEnumerator routine) { return Begin(routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo[] ms = Methods(GetType(), methodName);
            if (ms.Length == 0) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            object[] args = ms[0].GetParameters().Length == 1 ? new[] { value } : null;
            return Begin(Player.Guard(() => ms[0].Invoke(this, args)) as IEnumerator, methodName);
        }

        Coroutine Begin(IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (!go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = this, routine = routine, methodName = methodName };
            Player.coroutines.Add(c);
            c.Step();
            return c;
        }

        public void StopCoroutine(string methodName) { foreach (Coroutine c in Player.coroutines) if (c.owner == this && c.methodName == methodName) c.done = true; }
        public void StopAllCoroutines() { foreach (Coroutine c in Player.coroutines) if (c.owner == this) c.done = true; }

        /// <summary>
        /// Unity logs an error when the script has no method of that name; here nothing is checked,
        /// and a missing method is just skipped when the call comes due.
        /// </summary>
        public void Invoke(string methodName, float time) { Player.invokes.Add(new Player.PendingInvoke { owner = this, method = methodName, due = Time.now + time }); }
        public bool IsInvoking(string methodName) { return Player.invokes.Exists(i => i.owner == this && i.method == methodName); }
        public void CancelInvoke() { Player.invokes.RemoveAll(i => i.owner == this); }

        // Brings Awake / OnEnable / OnDisable in line with the object's active state and the enabled flag.
        internal void Sync()
        {
            if (destroyed) return;
            if (!awoken && go.activeInHierarchy) { awoken = true; Message("Awake", null, false); if (destroyed) return; }
            bool active = go.activeInHierarchy, on = active && enabledFlag && awoken;
            if (!active) StopAllCoroutines();
            if (on == isOn) return;
            isOn = on;
            Message(on ? "OnEnable" : "OnDisable", null, false);
        }

        internal override void Teardown()
        {
            if (destroyed) return;
            if (isOn) { isOn = false; Message("OnDisable", null, false); }
            if (awoken) Message("OnDestroy", null, false);
            StopAllCoroutines();
            CancelInvoke();
            destroyed = true;
            Player.behaviours.RemoveAll(x => ReferenceEquals(x, this));
        }
    }
}
