// Stands in for the Unity engine: Object (null semantics for destroyed objects), Component, Behaviour and the script attributes.
using System;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        internal static bool alive(Object pObject) { return !ReferenceEquals(pObject, null) && !pObject.destroyed; }

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool la = alive(a), lb = alive(b);
            return la && lb ? ReferenceEquals(a, b) : la == lb;
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object pObject) { return alive(pObject); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static Object Instantiate(Object original) { return EngineHost.instantiate(original, false, default(Vector3), default(Quaternion)); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return EngineHost.instantiate(original, true, position, rotation); }
        public static void Destroy(Object obj) { EngineHost.destroyLater(obj, 0f); }
        public static void Destroy(Object obj, float t) { EngineHost.destroyLater(obj, t); }
        public static void DestroyObject(Object obj) { EngineHost.destroyLater(obj, 0f); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject tGo = target as GameObject ?? (target is Component c ? c.go : null);
            if (!ReferenceEquals(tGo, null)) tGo.keepOnLoad = true;
        }

        internal Object cloneAsset() { Object o = (Object)MemberwiseClone(); o.destroyed = false; return o; }
    }

    // what the engine throws where a destroyed object is used
    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return ReferenceEquals(go, null) ? null : go.transform; } }
        public override string name
        {
            get { return ReferenceEquals(go, null) ? base.name : go.name; }
            set { if (ReferenceEquals(go, null)) base.name = value; else go.name = value; }
        }
        public string tag { get { return ReferenceEquals(go, null) ? "Untagged" : go.tagName; } }

        public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
        public T GetComponentInChildren<T>() where T : Component { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() where T : Component { return go.GetComponentsInChildren<T>(); }
        public void SendMessage(string methodName) { go.SendMessage(methodName); }
        public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }

        public Camera camera { get { return GetComponent<Camera>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour b) EngineHost.refresh(b);
            }
        }
    }

    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    // (src puts one on a delegate too)
    public sealed class AddComponentMenu : Attribute
    {
        /// <summary>
        /// The menu name is dropped here, while Unity keeps it as componentMenu.
        /// </summary>
        public AddComponentMenu(string menuName) { }
    }

    // AddComponent adds the required component first when it is missing.
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal Type required;
        /// <summary>
        /// Only one type can be given here, while Unity's RequireComponent also has constructors
        /// for two and three types.
        /// </summary>
        public RequireComponent(Type requiredComponent) { required = requiredComponent; }
    }
}
