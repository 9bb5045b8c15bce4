// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour: the shortcuts to the object's
// parts, `enabled` with OnEnable/OnDisable, coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        internal bool live;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go == null ? null : go.transform; } }
        public string tag { get { return go.tag; } }
        public override string name { get { return go == null ? base.name : go.name; } set { go.name = value; } }

        public T GetComponent<T>() where T : class { return go.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>() where T : class { return go.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class { return go.GetComponentsInChildren<T>(includeInactive); }
        /// <summary>
        /// Only compares strings: a tag that is not defined just compares unequal here, whereas
        /// Unity reports an undefined tag as an error.
        /// </summary>
        public bool CompareTag(string tag) { return go.tag == tag; }

        public Collider collider { get { return go.collider; } }
        public Renderer renderer { get { return go.renderer; } }
        public Rigidbody rigidbody { get { return go.rigidbody; } }
        public Animation animation { get { return go.animation; } }
        public AudioSource audio { get { return go.audio; } }
        public Camera camera { get { return go.camera; } }

        /// <summary>A shallow copy for Instantiate; engine parts copy their own state.</summary>
        internal virtual Component CloneFor(GameObject owner)
        {
            Component c = (Component)MemberwiseClone();
            c.destroyed = false;
            c.live = false;
            owner.Attach(c);
            return c;
        }

        /// <summary>Called when the object becomes active (engine parts: play on awake and the like).</summary>
        internal virtual void Activated() { }
        internal virtual void Deactivated() { }
    }

    public class Behaviour : Component
    {
        private bool enabledValue = true;

        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                Engine.EnabledChanged(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awakened;
        internal bool started;

        internal override Component CloneFor(GameObject owner)
        {
            MonoBehaviour b = (MonoBehaviour)base.CloneFor(owner);
            b.awakened = false;
            b.started = false;
            b.live = false;
            return b;
        }

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            if (!go.activeInHierarchy) {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            IEnumerator routine = Engine.Call(this, methodName, value, false) as IEnumerator;
            return routine == null ? null : Engine.StartCoroutine(this, routine, methodName);
        }

        public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, methodName); }

        /// <summary>
        /// A name with no matching method does nothing here and logs no message, whereas Unity logs
        /// an error when the invoked method cannot be found.
        /// </summary>
        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time); }
        public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
    }
}
