// Stand-in for the Unity engine: Component, Behaviour and MonoBehaviour (lifecycle flags, coroutines, Invoke).
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject owner;
        internal bool awoken;
        internal bool started;
        internal bool enableCalled;
        internal long order;

        public GameObject gameObject
        {
            get { return owner; }
        }

        public Transform transform
        {
            get { return owner is null ? null : owner.transform; }
        }

        public string tag
        {
            get { return owner.tag; }
            set { owner.tag = value; }
        }

        internal override string GetObjectName()
        {
            return owner is null ? base.GetObjectName() : owner.name;
        }

        internal override void SetObjectName(string value)
        {
            if (owner is null)
            {
                base.SetObjectName(value);
            }
            else
            {
                owner.name = value;
            }
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return owner.GetComponent(type);
        }

        public T[] GetComponents<T>()
        {
            return owner.GetComponents<T>();
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            owner.SendMessage(methodName, value, options);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            owner.SendMessage(methodName, null, options);
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value)
                {
                    return;
                }
                isEnabled = value;
                // Unlike Unity, which throws MissingReferenceException when a destroyed behaviour
                // is touched, this setter still flips the flag on a destroyed behaviour, and
                // Host.EnabledChanged then returns early.
                Host.EnabledChanged(this);
            }
        }

        public bool isActiveAndEnabled
        {
            get { return isEnabled && owner != null && owner.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message)
        {
            Debug.Log(message);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Host.StartCoroutine(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            Host.StopCoroutines(this, c => c == routine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Host.StopCoroutines(this, c => c.root == routine);
        }

        public void Invoke(string methodName, float time)
        {
            Host.AddInvoke(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Host.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke()
        {
            Host.CancelInvokes(this, null);
        }

        public void CancelInvoke(string methodName)
        {
            Host.CancelInvokes(this, methodName);
        }
    }
}
