// Stand-in for UnityEngine.GameObject: components, tags, names, the active state with the life cycle
// it drives, Find by name or path, FindGameObjectWithTag and SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool keepOnLoad;
        internal bool template;
        public Transform transform;
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool withTransform)
        {
            this.name = name;
            Engine.Register(this);
            if (withTransform) {
                transform = new Transform();
                Attach(transform);
            }
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfValue; } }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed) return false;
                for (Transform t = transform; t != null; t = t.parentT) {
                    if (!t.gameObject.activeSelfValue || t.gameObject.template) return false;
                }
                return true;
            }
        }

        internal bool IsTemplate
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parentT) {
                    if (t.gameObject.template) return true;
                }
                return false;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value || destroyed) return;
            if (value) {
                activeSelfValue = true;
                Engine.Activate(this);
            }
            else {
                List<GameObject> wereActive = new List<GameObject>();
                Collect(this, wereActive, true);
                activeSelfValue = false;
                foreach (GameObject go in wereActive) Engine.Deactivate(go);
            }
        }

        internal static void Collect(GameObject go, List<GameObject> into, bool onlyActive)
        {
            if (onlyActive && !go.activeInHierarchy) return;
            into.Add(go);
            foreach (Transform child in go.transform.children) Collect(child.gameObject, into, onlyActive);
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            Attach(c);
            Engine.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components) {
                if (c is T && !c.destroyed) return c as T;
            }
            return null;
        }

        public T GetComponentInChildren<T>() where T : class
        {
            List<GameObject> all = new List<GameObject>();
            Collect(this, all, true);
            foreach (GameObject go in all) {
                T found = go.GetComponent<T>();
                if (found != null) return found;
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>() where T : class { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class
        {
            List<GameObject> all = new List<GameObject>();
            Collect(this, all, !includeInactive);
            List<T> found = new List<T>();
            foreach (GameObject go in all) {
                foreach (Component c in go.components) {
                    if (c is T && !c.destroyed) found.Add(c as T);
                }
            }
            return found.ToArray();
        }

        public bool CompareTag(string tag) { return this.tag == tag; }

        public Collider collider { get { return GetComponent<Collider>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }

        public void SendMessage(string methodName) { SendMessage(methodName, null); }

        public void SendMessage(string methodName, object value)
        {
            // A message that no component on the object handles is dropped silently here, whereas
            // Unity's default SendMessageOptions.RequireReceiver logs an error.
            if (!activeInHierarchy) return;
            foreach (Component c in components.ToArray()) {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null && !b.destroyed) Engine.Call(b, methodName, value, true);
            }
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/")) {
                string[] parts = name.TrimStart('/').Split(new char[] { '/' }, 2);
                foreach (GameObject go in Engine.Objects()) {
                    if (go.transform.parentT != null || go.name != parts[0] || !go.activeInHierarchy) continue;
                    Transform found = go.transform.Find(parts[1]);
                    if (found != null && found.gameObject.activeInHierarchy) return found.gameObject;
                }
                return null;
            }
            foreach (GameObject go in Engine.Objects()) {
                if (go.name == name && go.activeInHierarchy) return go;
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // An undefined tag simply finds nothing and gives null in this stub, unlike Unity,
            // which throws for a tag that is not defined.
            foreach (GameObject go in Engine.Objects()) {
                if (go.tag == tag && go.activeInHierarchy) return go;
            }
            return null;
        }

    }
}
