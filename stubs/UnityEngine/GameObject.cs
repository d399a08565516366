// Stand-in for UnityEngine.GameObject: components, tag, activation with OnEnable/OnDisable down the hierarchy,
// SendMessage to every MonoBehaviour of the object.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed partial class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _isPrefab;
        bool _activeSelf = true;
        Transform _transform;

        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            EngineHost.Register(this);
            _transform = (Transform)EngineHost.CreateComponent(this, typeof(Transform));
        }

        public Transform transform { get { return _transform; } }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return _activeSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (!_activeSelf || _isPrefab || _destroyed)
                    return false;
                Transform parent = _transform.parent;
                return ReferenceEquals(parent, null) || parent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value)
                return;
            bool wasActive = activeInHierarchy;
            _activeSelf = value;
            bool isActive = activeInHierarchy;
            if (wasActive != isActive)
                EngineHost.ActivationChanged(this, isActive);
        }

        public bool CompareTag(string value) { return tag == value; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(required.m_Type0) == null)
                    AddComponent(required.m_Type0);
            }
            Component component = EngineHost.CreateComponent(this, type);
            EngineHost.Awaken(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in _components)
            {
                if (c is T found && !c._destroyed)
                    return found;
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in _components)
            {
                if (type.IsInstanceOfType(c) && !c._destroyed)
                    return c;
            }
            return null;
        }

        /// <summary>
        /// Calls the named method, private ones too, on every MonoBehaviour of this object.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (Component c in _components.ToArray())
            {
                if (c is MonoBehaviour behaviour && !c._destroyed)
                    EngineHost.Send(behaviour, methodName, new object[0]);
            }
        }

        /// <summary>
        /// The first active scene object with this name.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in EngineHost.LiveObjects())
            {
                // Name is compared as a whole here. Unity's GameObject.Find treats a '/' in the
                // name as a path through the hierarchy, so "Parent/Child" finds a child in Unity
                // but nothing in this stub.
                if (go.name == name && go.activeInHierarchy)
                    return go;
            }
            return null;
        }
    }
}
