// Stands in for the Unity engine: the frame loop and object life cycle (EngineHost, for the host and tests), Time and Application.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        // Called by Application.LoadLevel* with the scene name, after the old scene is gone: the host builds that scene's objects.
        public static Action<string> sceneLoader;
        /// <summary>
        /// Unlike Unity's fixed per-platform folder, this comes from the GAME_DATA_DIR environment
        /// variable, or else a gamedata folder in the working directory.
        /// </summary>
        public static string persistentDataPath = Environment.GetEnvironmentVariable("GAME_DATA_DIR") ?? Path.Combine(Directory.GetCurrentDirectory(), "gamedata");
        public static string resourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
        // set by Application.Quit
        public static bool quitRequested;
        // keys released in the coming frame (Input.GetKeyUp); the host adds them before a tick and clears them after
        public static List<KeyCode> keysUp = new List<KeyCode>();

        internal class PendingInvoke { internal MonoBehaviour owner; internal string methodName; internal float time; }
        class PendingLoad { internal string name; internal bool additive; internal int frame; internal AsyncOperation operation; }

        internal static List<GameObject> sceneObjects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<PendingInvoke> invokes = new List<PendingInvoke>();
        static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static List<PendingLoad> loads = new List<PendingLoad>();
        static bool inTick;
        static int phase, scriptDepth;
        static readonly Assembly stubs = typeof(EngineHost).Assembly;
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static Dictionary<string, Type> types = new Dictionary<string, Type>();

        // the live scene objects (not the prefabs that Resources.Load gives)
        public static GameObject[] allObjects() { return sceneObjects.ToArray(); }

        // One frame of pDeltaTime seconds (scaled by Time.timeScale): async loads asked for before it finish; then Start,
        // Update, coroutines, due Invokes, LateUpdate, end-of-frame coroutines, due Destroys; then plain loads asked for by scripts.
        public static void tick(float pDeltaTime)
        {
            inTick = true;
            try
            {
                Time.deltaTime = pDeltaTime * Time.timeScale;
                Time.time += Time.deltaTime;
                Time.frameCount++;
                foreach (PendingLoad l in loads.ToArray())
                    if (l.operation != null && l.frame < Time.frameCount)
                    {
                        loads.Remove(l);
                        performLoad(l.name, l.additive);
                        l.operation.isDone = true;
                    }
                List<MonoBehaviour> all = new List<MonoBehaviour>();
                foreach (GameObject g in sceneObjects.ToArray())
                    foreach (Component c in g.components.ToArray())
                        if (c is MonoBehaviour b) all.Add(b);
                foreach (MonoBehaviour b in all)
                    if (b.isOn && !b.started)
                    {
                        b.started = true;
                        if (callLife(b, "Start") is IEnumerator routine) startCoroutine(b, routine, null);
                    }
                foreach (MonoBehaviour b in all)
                    if (b.isOn && b.started) callLife(b, "Update");
                runCoroutines(false);
                foreach (PendingInvoke i in invokes.ToArray())
                {
                    if (i.time > Time.time) continue;
                    invokes.Remove(i);
                    if (!Object.alive(i.owner)) continue;
                    MethodInfo m = findMethod(i.owner.GetType(), i.methodName, false);
                    if (m == null) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.methodName + " couldn't be called.");
                    else call(i.owner, m, null);
                }
                foreach (MonoBehaviour b in all)
                    if (b.isOn && b.started) callLife(b, "LateUpdate");
                runCoroutines(true);
                foreach (KeyValuePair<Object, float> d in destroys.ToArray())
                    if (d.Value <= Time.time)
                    {
                        destroys.Remove(d);
                        destroyNow(d.Key);
                    }
            }
            finally { inTick = false; }
            foreach (PendingLoad l in loads.ToArray())
                if (l.operation == null)
                {
                    loads.Remove(l);
                    performLoad(l.name, false);
                }
        }

        // Destroys every object (also DontDestroyOnLoad ones) and clears the engine state; for tests.
        public static void reset()
        {
            foreach (GameObject g in sceneObjects.ToArray())
                if (ReferenceEquals(g.transform.parentTransform, null)) destroyNow(g);
            sceneObjects.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            loads.Clear();
            PlayerPrefs.clearCache();
            Resources.clearCache();
            Time.time = 0;
            Time.deltaTime = 0;
            Time.frameCount = 0;
            Time.timeScale = 1;
            Application.loadedLevelName = "";
            quitRequested = false;
        }

        // ---- scenes ----

        internal static AsyncOperation loadLevel(string pName, bool pAsync, bool pAdditive)
        {
            if (!pAsync && !inTick && scriptDepth == 0)
            {
                performLoad(pName, false);
                return null;
            }
            // a plain load asked for by a script happens at the end of the (next) frame; an async one at the start of the next frame
            AsyncOperation op = pAsync ? new AsyncOperation() : null;
            loads.Add(new PendingLoad { name = pName, additive = pAdditive, frame = Time.frameCount, operation = op });
            return op;
        }

        static void performLoad(string pName, bool pAdditive)
        {
            if (!pAdditive)
            {
                foreach (GameObject g in sceneObjects.ToArray())
                    if (!g.keepOnLoad && ReferenceEquals(g.transform.parentTransform, null)) destroyNow(g);
                Application.loadedLevelName = pName;
            }
            // Scenes come only from sceneLoader. With none set, a load just clears the old objects
            // and builds nothing, whereas Unity reads the scene from the build.
            if (sceneLoader != null) sceneLoader(pName);
        }

        // ---- life cycle ----

        static object callLife(MonoBehaviour pBehaviour, string pName)
        {
            MethodInfo m = findMethod(pBehaviour.GetType(), pName, false);
            return m == null ? null : call(pBehaviour, m, null);
        }

        // Brings a behaviour's Awake/OnEnable/OnDisable state in line with its object and enabled flag.
        internal static void refresh(MonoBehaviour b)
        {
            if (b.destroyed || ReferenceEquals(b.go, null)) return;
            GameObject g = b.go;
            bool live = g.inScene && !g.destroyed && g.activeInHierarchy;
            if (live && !b.awoken)
            {
                b.awoken = true;
                callLife(b, "Awake");
            }
            bool on = live && b.enabled && !b.destroyed && g.activeInHierarchy;
            if (on && !b.isOn)
            {
                b.isOn = true;
                callLife(b, "OnEnable");
            }
            else if (!on && b.isOn)
            {
                b.isOn = false;
                callLife(b, "OnDisable");
            }
        }

        internal static void refreshTree(GameObject pRoot)
        {
            foreach (GameObject g in pRoot.subtree())
            {
                foreach (Component c in g.components.ToArray())
                    if (c is MonoBehaviour b) refresh(b);
                if (!g.activeInHierarchy) coroutines.RemoveAll(c => ReferenceEquals(c.owner.go, g));
            }
        }

        internal static Component addComponent(GameObject pObject, Type pType)
        {
            if (pType.IsAbstract || pType == typeof(Transform) || !typeof(Component).IsAssignableFrom(pType))
            {
                Debug.LogError("AddComponent: cannot add " + pType.Name);
                return null;
            }
            foreach (RequireComponent r in pType.GetCustomAttributes(typeof(RequireComponent), true))
                if (r.required != null && !pObject.components.Exists(c => r.required.IsInstanceOfType(c))) addComponent(pObject, r.required);
            Component added = (Component)Activator.CreateInstance(pType, true);
            added.go = pObject;
            pObject.components.Add(added);
            if (pType.Assembly != stubs) fillPlaceholders(added);
            if (added is MonoBehaviour b) refresh(b);
            return added;
        }

        // A project component's null public or [SerializeField] fields of type GameObject, Transform or an engine/NGUI
        // component get a blank child object named after the field (fields marked [HideInInspector] are set by code, so are left).
        static void fillPlaceholders(Component pComponent)
        {
            // In Unity an unassigned field of this kind stays null; here it gets a new child
            // object instead.
            for (Type t = pComponent.GetType(); t != null && t.Assembly != stubs; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.IsDefined(typeof(HideInInspector), false) || f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly) continue;
                    Type ft = f.FieldType;
                    bool isObject = ft == typeof(GameObject);
                    bool isComponent = typeof(Component).IsAssignableFrom(ft) && ft.Assembly == stubs && !ft.IsAbstract
                        && ft != typeof(Component) && ft != typeof(Behaviour) && ft != typeof(MonoBehaviour);
                    if ((!isObject && !isComponent) || !ReferenceEquals(f.GetValue(pComponent), null)) continue;
                    GameObject child = new GameObject(f.Name, pComponent.go.inScene);
                    child.transform.setParent(pComponent.go.transform);
                    f.SetValue(pComponent, isObject ? child : ft == typeof(Transform) ? child.transform : (object)addComponent(child, ft));
                }
        }

        // ---- Instantiate / Destroy ----

        // Clones the object and everything below it: new objects, fresh components of the same types, value and string
        // fields copied (a project class's public/[SerializeField] ones; all of an engine/NGUI class's), references to
        // objects inside the clone remapped; then the life cycle runs.
        internal static Object instantiate(Object pOriginal, bool pPlaced, Vector3 pPosition, Quaternion pRotation)
        {
            if (!Object.alive(pOriginal)) throw new ArgumentException("The thing you want to instantiate is null.");
            GameObject source = pOriginal as GameObject ?? (pOriginal is Component oc ? oc.go : null);
            if (ReferenceEquals(source, null)) return pOriginal.cloneAsset();
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = cloneTree(source, null, map);
            copy.name = source.name + "(Clone)";
            copy.transform.localPos = pPlaced ? pPosition : source.transform.position;
            copy.transform.localRot = pPlaced ? pRotation : source.transform.rotation;
            foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
                if (pair.Key is Component from && !(from is Transform)) copyFields(from, (Component)pair.Value, map);
            foreach (GameObject g in copy.subtree())
                foreach (Component c in g.components.ToArray())
                    if (c.GetType().Assembly != stubs) fillPlaceholders(c);
            refreshTree(copy);
            return pOriginal is Component ? (Object)map[pOriginal] : copy;
        }

        static GameObject cloneTree(GameObject pSource, Transform pParent, Dictionary<object, object> pMap)
        {
            GameObject g = new GameObject(pSource.name, true);
            g.layer = pSource.layer;
            g.tagName = pSource.tagName;
            g.selfActive = pSource.selfActive;
            pMap[pSource] = g;
            pMap[pSource.transform] = g.transform;
            g.transform.localPos = pSource.transform.localPos;
            g.transform.localRot = pSource.transform.localRot;
            g.transform.localScl = pSource.transform.localScl;
            if (!ReferenceEquals(pParent, null)) g.transform.setParent(pParent);
            foreach (Component c in pSource.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = g;
                g.components.Add(n);
                pMap[c] = n;
            }
            foreach (Transform child in pSource.transform.children.ToArray())
                if (!child.go.destroyed) cloneTree(child.go, g.transform, pMap);
            return g;
        }

        static void copyFields(Component pFrom, Component pTo, Dictionary<object, object> pMap)
        {
            for (Type t = pFrom.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (t.Assembly != stubs && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    object v = f.GetValue(pFrom);
                    // Unity also copies serialized lists, arrays of non-object values and
                    // serializable classes. Here such fields are not copied, so the clone keeps
                    // whatever its constructor set.
                    if (f.FieldType.IsValueType || f.FieldType == typeof(string)) f.SetValue(pTo, v);
                    else if (v is Object o) f.SetValue(pTo, pMap.TryGetValue(o, out object mapped) ? mapped : o);
                    else if (v is Array a && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
                    {
                        // a serialized array of objects: a new array, its references remapped like the fields
                        Array copy = Array.CreateInstance(f.FieldType.GetElementType(), a.Length);
                        for (int i = 0; i < a.Length; i++) copy.SetValue(a.GetValue(i) is Object e && pMap.TryGetValue(e, out object m) ? m : a.GetValue(i), i);
                        f.SetValue(pTo, copy);
                    }
                }
        }

        internal static void destroyLater(Object pObject, float pDelay)
        {
            if (Object.alive(pObject)) destroys.Add(new KeyValuePair<Object, float>(pObject, Time.time + pDelay));
        }

        static void destroyNow(Object pObject)
        {
            if (!Object.alive(pObject)) return;
            if (pObject is GameObject g)
            {
                List<GameObject> all = g.subtree();
                foreach (GameObject o in all)
                    foreach (Component c in o.components.ToArray())
                        if (c is MonoBehaviour b && b.isOn)
                        {
                            b.isOn = false;
                            callLife(b, "OnDisable");
                        }
                foreach (GameObject o in all)
                    foreach (Component c in o.components.ToArray())
                        if (c is MonoBehaviour b && b.awoken && !b.destroyed) callLife(b, "OnDestroy");
                foreach (GameObject o in all)
                {
                    o.destroyed = true;
                    foreach (Component c in o.components) c.destroyed = true;
                }
                g.transform.setParent(null);
                sceneObjects.RemoveAll(o => o.destroyed);
            }
            else if (pObject is Transform)
                Debug.LogError("Destroying the transform component is not allowed.");
            else if (pObject is Component c)
            {
                if (c is MonoBehaviour b)
                {
                    if (b.isOn)
                    {
                        b.isOn = false;
                        callLife(b, "OnDisable");
                    }
                    if (b.awoken) callLife(b, "OnDestroy");
                }
                c.destroyed = true;
                if (!ReferenceEquals(c.go, null)) c.go.components.Remove(c);
            }
            else pObject.destroyed = true;
        }

        // ---- coroutines ----

        internal static Coroutine startCoroutine(MonoBehaviour pOwner, IEnumerator pRoutine, string pName)
        {
            if (!Object.alive(pOwner) || ReferenceEquals(pOwner.go, null) || !pOwner.go.inScene || !pOwner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + (ReferenceEquals(pOwner.go, null) ? "" : pOwner.go.name) + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = pOwner, routine = pRoutine, methodName = pName };
            coroutines.Add(c);
            step(c);
            return c;
        }

        static void step(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e)
            {
                logException(e);
                more = false;
            }
            if (!more)
            {
                c.done = true;
                coroutines.Remove(c);
                if (c.waiter != null && coroutines.Contains(c.waiter)) step(c.waiter);
                return;
            }
            object y = c.routine.Current;
            c.stepFrame = Time.frameCount;
            c.stepPhase = phase;
            if (y is IEnumerator inner) y = startCoroutine(c.owner, inner, null);
            if (y is Coroutine sub && !sub.done) sub.waiter = c;
            if (y is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
            c.waitFor = y;
        }

        // yield null (and others): next frame; WaitForSeconds: game time; AsyncOperation: isDone;
        // Coroutine/IEnumerator: when the inner one ends; WaitForEndOfFrame: after LateUpdate.
        static void runCoroutines(bool pEndOfFrame)
        {
            phase++;
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!coroutines.Contains(c)) continue;
                if (!Object.alive(c.owner) || !c.owner.go.activeInHierarchy)
                {
                    coroutines.Remove(c);
                    continue;
                }
                object w = c.waitFor;
                bool ready;
                if (w is WaitForEndOfFrame) ready = pEndOfFrame && c.stepPhase < phase;
                else if (pEndOfFrame || Time.frameCount <= c.stepFrame) ready = false;
                else if (w is WaitForSeconds) ready = Time.time >= c.resumeAt;
                else if (w is AsyncOperation a) ready = a.isDone;
                else if (w is Coroutine sub) ready = sub.done;
                else ready = true;
                if (ready) step(c);
            }
        }

        // ---- reflection ----

        // A method by name on the class or its bases (any visibility) with no parameter (or one, when pAllowArgument).
        internal static MethodInfo findMethod(Type pType, string pName, bool pAllowArgument)
        {
            string key = pType.FullName + "|" + pName + "|" + pAllowArgument;
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = pType; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    int n = m.GetParameters().Length;
                    if (m.Name == pName && !m.IsGenericMethodDefinition && (n == 0 || (n == 1 && pAllowArgument))) { found = m; break; }
                }
            methods[key] = found;
            return found;
        }

        // Calls a script method; an exception is logged and the frame goes on, as in the engine.
        internal static object call(object pTarget, MethodInfo pMethod, object pArgument)
        {
            ParameterInfo[] ps = pMethod.GetParameters();
            object[] args = null;
            if (ps.Length == 1)
            {
                Type pt = ps[0].ParameterType;
                // A one-parameter method is called even without an argument, getting null or the
                // type's default value, where Unity reports that the function requires a
                // parameter.
                args = new object[] { pArgument ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
            }
            scriptDepth++;
            try { return pMethod.Invoke(pTarget, args); }
            catch (TargetInvocationException e) { logException(e.InnerException); }
            catch (ArgumentException e) { Debug.LogError(pMethod.DeclaringType.Name + "." + pMethod.Name + ": " + e.Message); }
            finally { scriptDepth--; }
            return null;
        }

        // one line: the exception and where it was thrown
        static void logException(Exception e)
        {
            string[] trace = (e.StackTrace ?? "").Split('\n');
            Debug.LogError(e.GetType().Name + ": " + e.Message + " " + trace[0].Trim());
        }

        // every script of the object with a method of that name (0 or 1 parameter); an inactive object gets none
        internal static void sendMessage(GameObject pObject, string pName, object pArgument, SendMessageOptions pOptions)
        {
            if (!Object.alive(pObject) || !pObject.activeInHierarchy) return;
            bool received = false;
            foreach (Component c in pObject.components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.destroyed) continue;
                MethodInfo m = findMethod(c.GetType(), pName, true);
                if (m == null) continue;
                received = true;
                call(c, m, pArgument);
            }
            if (!received && pOptions == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + pName + " has no receiver!");
        }

        // A component class by simple name: the project's first, then (unless pProjectOnly) the stand-ins'.
        internal static Type findType(string pName, bool pProjectOnly)
        {
            string key = pName + "|" + pProjectOnly;
            if (types.TryGetValue(key, out Type found)) return found;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                string an = a.GetName().Name;
                if (a == stubs || a.IsDynamic || an.StartsWith("System") || an.StartsWith("Microsoft") || an == "mscorlib" || an == "netstandard") continue;
                Type t = a.GetType(pName);
                if (t != null && typeof(Component).IsAssignableFrom(t)) { found = t; break; }
            }
            if (found == null && !pProjectOnly) found = stubs.GetType(pName) ?? stubs.GetType("UnityEngine." + pName);
            if (found != null && !typeof(Component).IsAssignableFrom(found)) found = null;
            types[key] = found;
            return found;
        }
    }

    public sealed class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
    }

    public sealed class Application
    {
        /// <summary>
        /// Only stored: the length of a frame is the time the host passes to tick.
        /// </summary>
        public static int targetFrameRate { get; set; } = -1;
        public static string loadedLevelName { get; internal set; } = "";
        public static string persistentDataPath { get { Directory.CreateDirectory(EngineHost.persistentDataPath); return EngineHost.persistentDataPath; } }
        /// <summary>
        /// The program's own directory, not the data folder of a player build as in Unity.
        /// </summary>
        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
        /// <summary>
        /// These three give fixed answers whatever the machine: Android, not the editor, and a
        /// local-network connection.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isEditor { get { return false; } }
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        /// <summary>
        /// Only raises the flag and stops nothing by itself, where Unity would close the player.
        /// </summary>
        public static void Quit() { EngineHost.quitRequested = true; }

        // Asked for by a script (in a frame or a message), the load happens at the end of the frame; asked for by the host, at once.
        public static void LoadLevel(string name) { EngineHost.loadLevel(name, false, false); }
        // completes (isDone) at the start of the next frame
        public static AsyncOperation LoadLevelAsync(string levelName) { return EngineHost.loadLevel(levelName, true, false); }
        public static AsyncOperation LoadLevelAdditiveAsync(string levelName) { return EngineHost.loadLevel(levelName, true, true); }
    }
}
