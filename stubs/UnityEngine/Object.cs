// Stand-in for UnityEngine.Object and the engine's attributes: a destroyed object equals null, Instantiate clones a
// GameObject hierarchy, FindObjectOfType works on the objects of the running scene.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Object
    {
        static int _nextInstanceId;

        /// <summary>
        /// Destroy sets this at once, so the object equals null right after the call. In Unity,
        /// destruction waits until after the current Update loop, and until then the object is not
        /// null.
        /// </summary>
        internal bool _destroyed;
        readonly int _instanceId = ++_nextInstanceId;
        string _name = "";

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName() { return _name; }
        internal virtual void SetName(string value) { _name = value; }

        public int GetInstanceID() { return _instanceId; }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o._destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a), bNull = IsNull(b);
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public override bool Equals(object other)
        {
            if (other == null)
                return IsNull(this);
            return other is Object o && this == o;
        }

        public override int GetHashCode() { return _instanceId; }

        /// <summary>
        /// Returns the bare name. Unity's Object.ToString appends the type in parentheses.
        /// </summary>
        public override string ToString() { return name; }

        public static T Instantiate<T>(T original) where T : Object { return (T)EngineHost.Clone(original); }

        /// <summary>Frees an asset the game made, such as a texture; it equals null from then on.</summary>
        public static void Destroy(Object obj) { obj._destroyed = true; }

        public static T FindObjectOfType<T>() where T : Object
        {
            // Only components are searched, so FindObjectOfType<GameObject>() gives null here,
            // while Unity can return an active GameObject.
            foreach (Component c in EngineHost.LiveComponents())
            {
                if (c is T found && c.gameObject.activeInHierarchy)
                    return found;
            }
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (Component c in EngineHost.LiveComponents())
            {
                if (c is T t && c.gameObject.activeInHierarchy)
                    found.Add(t);
            }
            return found.ToArray();
        }
    }

    public partial class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            // Only constructs the object. Unity's CreateInstance also calls Awake and OnEnable on
            // it.
            return (T)Activator.CreateInstance(typeof(T), true);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public partial class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public partial class HeaderAttribute : Attribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public partial class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public partial class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
