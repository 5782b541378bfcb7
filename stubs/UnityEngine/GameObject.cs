// Stands in for the Unity engine: GameObject (components, activity, messages, Find) and the Transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal List<Component> components = new List<Component>();
        [NonSerialized] internal bool selfActive = true, inScene, keepOnLoad;
        [NonSerialized] internal string tagName = "Untagged";
        [NonSerialized] Transform ownTransform;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }

        // pInScene false: a prefab from Resources.Load, with no life cycle
        internal GameObject(string pName, bool pInScene)
        {
            name = pName;
            inScene = pInScene;
            ownTransform = new Transform();
            ownTransform.go = this;
            components.Add(ownTransform);
            if (pInScene) EngineHost.sceneObjects.Add(this);
        }

        public Transform transform { get { return ownTransform; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// The layer is stored as given in this stub, with no range check; Unity accepts only
        /// layers 0 to 31 and logs an error for any other value.
        /// </summary>
        public int layer { get; set; }
        public Camera camera { get { return GetComponent<Camera>(); } }

        public bool activeSelf { get { return selfActive; } }
        public bool activeInHierarchy
        {
            get { return selfActive && (ReferenceEquals(ownTransform.parentTransform, null) || ownTransform.parentTransform.go.activeInHierarchy); }
        }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public void SetActive(bool value)
        {
            if (destroyed) throw new MissingReferenceException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
            if (selfActive == value) return;
            selfActive = value;
            EngineHost.refreshTree(this);
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components)
                if (c is T t && !c.destroyed) return t;
            return null;
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in components)
                for (Type t = c.GetType(); t != null; t = t.BaseType)
                    if (t.Name == type && !c.destroyed) return c;
            return null;
        }

        public T[] GetComponents<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
                if (c is T t && !c.destroyed) found.Add(t);
            return found.ToArray();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            if (!activeInHierarchy) return null;
            T own = GetComponent<T>();
            if (own != null) return own;
            foreach (Transform child in ownTransform.children)
            {
                T found = child.go.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (GameObject g in subtree())
                if (g.activeInHierarchy)
                    foreach (Component c in g.components)
                        if (c is T t && !c.destroyed) found.Add(t);
            return found.ToArray();
        }

        public T AddComponent<T>() where T : Component { return (T)EngineHost.addComponent(this, typeof(T)); }

        public Component AddComponent(Type componentType) { return EngineHost.addComponent(this, componentType); }

        public Component AddComponent(string className)
        {
            Type t = EngineHost.findType(className, false);
            if (t == null || !typeof(Component).IsAssignableFrom(t))
            {
                Debug.LogError("AddComponent: no component class named " + className);
                return null;
            }
            return EngineHost.addComponent(this, t);
        }

        public void SendMessage(string methodName) { EngineHost.sendMessage(this, methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { EngineHost.sendMessage(this, methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { EngineHost.sendMessage(this, methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { EngineHost.sendMessage(this, methodName, value, options); }

        // Finds an active scene object by name, or by a path "a/b/c" of names from a root (a leading "/" is allowed).
        public static GameObject Find(string name)
        {
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject g in EngineHost.sceneObjects.ToArray())
            {
                if (g.destroyed || g.name != parts[0]) continue;
                if (parts.Length > 1 && !ReferenceEquals(g.ownTransform.parentTransform, null)) continue;
                GameObject cur = g;
                for (int i = 1; i < parts.Length && cur != null; i++)
                {
                    GameObject next = null;
                    foreach (Transform child in cur.ownTransform.children)
                        if (child.go.name == parts[i]) { next = child.go; break; }
                    cur = next;
                }
                if (cur != null && cur.activeInHierarchy) return cur;
            }
            return null;
        }

        // this object and all below it, parents first
        internal List<GameObject> subtree()
        {
            List<GameObject> all = new List<GameObject> { this };
            for (int i = 0; i < all.Count; i++)
                foreach (Transform child in all[i].ownTransform.children) all.Add(child.go);
            return all;
        }
    }

    public sealed class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform parentTransform;
        [NonSerialized] internal List<Transform> children = new List<Transform>();
        internal Vector3 localPos = Vector3.zero, localScl = Vector3.one;
        internal Quaternion localRot = Quaternion.identity;

        internal Transform() { }

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
        public Vector3 localScale { get { return localScl; } set { localScl = value; } }

        public Vector3 position
        {
            get { return ReferenceEquals(parentTransform, null) ? localPos : parentTransform.TransformPoint(localPos); }
            set { localPos = ReferenceEquals(parentTransform, null) ? value : parentTransform.inverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return ReferenceEquals(parentTransform, null) ? localRot : parentTransform.rotation * localRot; }
            set { localRot = ReferenceEquals(parentTransform, null) ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        internal Vector3 lossyScale { get { return ReferenceEquals(parentTransform, null) ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl); } }

        // Setting the parent keeps the world position, rotation and scale, as the engine does.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 tPos = position, tScale = lossyScale;
                Quaternion tRot = rotation;
                setParent(value);
                position = tPos;
                rotation = tRot;
                Vector3 ps = ReferenceEquals(parentTransform, null) ? Vector3.one : parentTransform.lossyScale;
                localScl = new Vector3(ps.x == 0 ? tScale.x : tScale.x / ps.x, ps.y == 0 ? tScale.y : tScale.y / ps.y, ps.z == 0 ? tScale.z : tScale.z / ps.z);
                EngineHost.refreshTree(go);
            }
        }

        internal void setParent(Transform pParent)
        {
            if (!ReferenceEquals(parentTransform, null)) parentTransform.children.Remove(this);
            parentTransform = pParent;
            if (!ReferenceEquals(pParent, null)) pParent.children.Add(this);
        }

        public Transform root { get { Transform t = this; while (!ReferenceEquals(t.parentTransform, null)) t = t.parentTransform; return t; } }
        public int childCount { get { return children.Count; } }
        /// <summary>
        /// An index out of range fails here with the ArgumentOutOfRangeException of the children
        /// list; Unity instead throws a UnityException reporting that the child is out of bounds.
        /// </summary>
        public Transform GetChild(int index) { return children[index]; }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        public Vector3 TransformPoint(Vector3 position)
        {
            Vector3 p = localPos + localRot * Vector3.Scale(localScl, position);
            return ReferenceEquals(parentTransform, null) ? p : parentTransform.TransformPoint(p);
        }

        internal Vector3 inverseTransformPoint(Vector3 pWorld)
        {
            Vector3 p = ReferenceEquals(parentTransform, null) ? pWorld : parentTransform.inverseTransformPoint(pWorld);
            Vector3 d = Quaternion.Inverse(localRot) * (p - localPos);
            return new Vector3(localScl.x == 0 ? 0 : d.x / localScl.x, localScl.y == 0 ? 0 : d.y / localScl.y, localScl.z == 0 ? 0 : d.z / localScl.z);
        }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d);
        }

        // rotation in local space, degrees
        public void Rotate(float xAngle, float yAngle, float zAngle) { localRot = localRot * Quaternion.Euler(xAngle, yAngle, zAngle); }
        public void Rotate(Vector3 eulerAngles) { Rotate(eulerAngles.x, eulerAngles.y, eulerAngles.z); }

        // the old form: turns about a world axis through the object's own position, angle in radians
        public void RotateAround(Vector3 axis, float angle)
        {
            rotation = Quaternion.AngleAxis(angle * 180f / Mathf.PI, axis) * rotation;
        }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
    }
}
