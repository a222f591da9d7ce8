// Stand-in for UnityEngine.Component and Behaviour: what is attached to a GameObject, and the enabled flag.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go != null ? go.name : ""; } set { if (go != null) go.name = value; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public void SendMessage(string methodName) { go.SendMessage(methodName); }

        // Called when the component or its object is destroyed.
        internal virtual void Teardown() { destroyed = true; }

        internal void DestroyNow()
        {
            Teardown();
            go.components.RemoveAll(x => ReferenceEquals(x, this));
        }
    }

    public class Behaviour : Component
    {
        [SerializeField] internal bool enabledFlag = true;

        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                if (go != null && !go.isTemplate) Player.Refresh(go, false);
            }
        }
        public bool isActiveAndEnabled { get { return enabledFlag && go != null && go.activeInHierarchy; } }
    }
}
