// Stand-in for Unity's engine (UnityEngine.dll): the part of the player that a host program drives.
// A host registers its levels (built in code, as a scene file would hold them), loads one, sets the
// input and runs frames; the engine calls the scripts' messages and coroutines as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Game time of one frame, in seconds.</summary>
        public static float frameTime = 0.05f;
        public static bool quitRequested;
        public static float streamProgress = 1;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        static readonly List<(string name, Action build)> levels = new List<(string, Action)>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, double next, float rate)> invokes = new List<(MonoBehaviour, string, double, float)>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();
        static GameObject hovered, pressed;
        static int nextOrder, building;
        static int? pendingLevel;
        internal static int frameCount, loadedLevel;
        internal static double time;
        internal static bool inFrame;

        public static void AddLevel(string name, Action build) => levels.Add((name, build));
        internal static string LevelName(int index) => index < levels.Count ? levels[index].name : "";

        /// <summary>Clears the level and builds level n; its objects wake in creation order.</summary>
        public static void LoadLevel(int index)
        {
            // Every root object is destroyed here with its children; Unity's LoadLevel keeps
            // objects marked DontDestroyOnLoad, which this loop does not check for.
            foreach (var go in objects.ToArray()) if (!go.transform.parent) DestroyNow(go);
            coroutines.Clear(); invokes.Clear(); touching.Clear(); pendingDestroy.Clear();
            hovered = pressed = null;
            loadedLevel = index;
            building++;
            try { levels[index].build(); }
            finally { building--; }
            // WakeAll sends only Awake; Unity follows an enabled script's Awake with OnEnable,
            // which WakeAll does not send.
            WakeAll(components.ToArray());
        }

        static void WakeAll(IEnumerable<Component> list)
        {
            foreach (var c in list)
                if (c is MonoBehaviour mb && !mb.awoken && !mb.destroyed && mb.go.activeInHierarchy)
                {
                    mb.awoken = true;
                    Call(mb, "Awake", null);
                }
        }

        public static void SetMouse(Vector3 position) => Input.hostMouse = position;
        public static void SetKey(KeyCode key, bool down) { if (down) Input.hostKeys.Add(key); else Input.hostKeys.Remove(key); }
        public static void SetAxis(string axis, float value) => Input.hostAxes[axis] = value;

        /// <summary>Runs frames until the given game time has passed.</summary>
        public static void Run(float seconds)
        {
            double end = time + seconds - 1e-6;
            while (time < end && !quitRequested) Step();
        }

        /// <summary>One frame: Start, FixedUpdate, Update, coroutines, LateUpdate, animation and audio,
        /// triggers, visibility and mouse events, then the destroys and a requested level load.</summary>
        public static void Step()
        {
            inFrame = true;
            frameCount++;
            // Game time moves by the fixed frameTime each frame, where Unity measures real elapsed
            // time.
            time += frameTime;
            Input.NextFrame();
            var all = components.ToArray();
            foreach (var c in all)
                if (c is MonoBehaviour mb && Live(mb) && mb.enabled && !mb.started)
                {
                    mb.started = true;
                    Call(mb, "Start", null);
                }
            // FixedUpdate runs exactly once a frame here; Unity runs it zero or more times a frame
            // to keep a fixed timestep, 0.02 seconds by default.
            Each(all, "FixedUpdate");
            Each(all, "Update");
            RunInvokes();
            foreach (var co in coroutines.ToArray())
                if (!co.done && frameCount > co.frame && Ready(co)) Advance(co);
            Each(all, "LateUpdate");
            foreach (var c in components.ToArray())
                if (!c.destroyed && c.go.activeInHierarchy)
                {
                    if (c is Animation a) a.Advance(frameTime);
                    else if (c is AudioSource s) s.Advance(frameTime);
                }
            Triggers();
            Visibility();
            MouseEvents();
            inFrame = false;
            for (int i = 0; i < pendingDestroy.Count; i++) DestroyNow(pendingDestroy[i]);
            pendingDestroy.Clear();
            if (pendingLevel is int level) { pendingLevel = null; LoadLevel(level); }
        }

        internal static void RequestLevel(int index) { if (inFrame) pendingLevel = index; else LoadLevel(index); }

        static bool Live(Component c) => !c.destroyed && c.go.activeInHierarchy;

        static void Each(Component[] all, string message)
        {
            foreach (var c in all)
                if (c is MonoBehaviour mb && mb.started && mb.enabled && Live(mb)) Call(mb, message, null);
        }

        // ---- objects ----

        internal static void Register(GameObject go) => objects.Add(go);

        internal static Component Attach(GameObject go, Component c)
        {
            c.go = go;
            c.order = nextOrder++;
            go.components.Add(c);
            components.Add(c);
            if (building == 0 && c is MonoBehaviour mb && go.activeInHierarchy) WakeAll(new[] { mb });
            return c;
        }

        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            if (nowActive) { if (building == 0) WakeAll(go.GetComponentsInChildren(typeof(Component))); return; }
            StopAll(go);
            foreach (Transform child in go.transform) ActivationChanged(child.gameObject, false);
        }

        static void StopAll(GameObject go)
        {
            coroutines.RemoveAll(co => co.owner.go == go && (co.done = true));
        }

        /// <summary>An array whose element type is the one asked for, as Unity's lookups give.</summary>
        internal static Array Typed(Type type, IList list)
        {
            var array = Array.CreateInstance(type, list.Count);
            list.CopyTo(array, 0);
            return array;
        }

        internal static Object[] FindObjects(Type type) => (Object[])Typed(type, typeof(GameObject).IsAssignableFrom(type)
            ? objects.Where(o => o.activeInHierarchy).ToList()
            : (IList)components.Where(c => type.IsInstanceOfType(c) && Live(c)).ToList());

        internal static GameObject Find(string path)
        {
            var parts = path.Split('/');
            bool rooted = parts[0] == "";
            foreach (var go in objects)
            {
                if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
                Transform t = go.transform;
                int i = parts.Length - 2;
                for (; i >= (rooted ? 1 : 0); i--)
                {
                    t = t.parent;
                    if (!t || t.name != parts[i]) break;
                }
                if (i < (rooted ? 1 : 0) && (!rooted || !t.parent)) return go;
            }
            return null;
        }

        internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
        {
            var source = original is Component oc ? oc.gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>();
            building++;
            GameObject copy;
            try
            {
                copy = CloneTree(source, null, map);
                foreach (var pair in map)
                    if (pair.Key is MonoBehaviour)
                        foreach (var f in SerializedFields(pair.Key.GetType()))
                        {
                            object v = CopyValue(f.GetValue(pair.Key), map);
                            if (v != Skip) f.SetValue(pair.Value, v);
                        }
            }
            finally { building--; }
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = position ?? source.transform.position;
            copy.transform.localRotation = position.HasValue ? rotation : source.transform.rotation;
            WakeAll(map.Values.OfType<MonoBehaviour>().OrderBy(m => m.order).ToArray());
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { layer = source.layer, tag = source.tag, isStatic = source.isStatic };
            go.activeSelf = source.activeSelf;
            go.transform.SetParentLocal(parent);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (var c in source.components.ToArray())
                if (!(c is Transform))
                    map[c] = Attach(go, c is MonoBehaviour ? (Component)Activator.CreateInstance(c.GetType()) : c.CloneFor(go));
            foreach (Transform child in source.transform) CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        static readonly object Skip = new object();

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            // Only public fields are copied on Instantiate; Unity also copies non-public fields
            // marked SerializeField.
            for (; type != typeof(MonoBehaviour) && type != typeof(object); type = type.BaseType)
                foreach (var f in type.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute))) yield return f;
        }

        // Copies a field value the way Unity's serializer does: references into the copied hierarchy
        // point at the copies, arrays and serializable classes are copied, other classes are skipped.
        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return v;
                case Array a:
                    var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) { var e = CopyValue(a.GetValue(i), map); if (e != Skip) copy.SetValue(e, i); }
                    return copy;
                case AnimationCurve curve: return new AnimationCurve(curve.keys);
            }
            var type = v.GetType();
            if (type.IsValueType) return v;
            if (!type.IsDefined(typeof(SerializableAttribute), false)) return Skip;
            var clone = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                var e = CopyValue(f.GetValue(v), map);
                if (e != Skip) f.SetValue(clone, e);
            }
            return clone;
        }

        internal static void Destroy(Object obj, bool now)
        {
            if (obj is Transform) { Debug.LogError("Can't destroy Transform component."); return; }
            if (now || !inFrame) DestroyNow(obj);
            else if (obj && !pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform) DestroyNow(child.gameObject);
                StopAll(go);
                foreach (var c in go.components.ToArray()) DestroyNow(c);
                go.transform.SetParentLocal(null);
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb) coroutines.RemoveAll(co => co.owner == mb && (co.done = true));
                c.destroyed = true;
                c.go.components.Remove(c);
                components.Remove(c);
            }
            else obj.destroyed = true;
        }

        // ---- messages ----

        static MethodInfo[] Methods(Type type, string name)
        {
            if (methodCache.TryGetValue((type, name), out var found)) return found;
            found = new MethodInfo[0];
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod).ToArray();
                if (found.Length > 0) break;
            }
            return methodCache[(type, name)] = found;
        }

        static object Arg(Type type, object value)
        {
            if (value is AnimationEvent e && type != typeof(AnimationEvent)) value = e.intParameter;
            if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            return type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type);
        }

        /// <summary>Calls a script's method with that name and no or one parameter. False when the
        /// script has no such method; an exception it throws is logged.</summary>
        static bool Invoke(MonoBehaviour mb, string name, object value, out object result)
        {
            result = null;
            var candidates = Methods(mb.GetType(), name);
            if (candidates.Length == 0) return false;
            var method = candidates.FirstOrDefault(m => m.GetParameters().Length == 1 && value != null && (m.GetParameters()[0].ParameterType.IsInstanceOfType(value) || value is AnimationEvent))
                      ?? candidates.FirstOrDefault(m => m.GetParameters().Length == 0) ?? candidates[0];
            var ps = method.GetParameters();
            try
            {
                result = method.Invoke(mb, ps.Length == 0 ? null : new[] { Arg(ps[0].ParameterType, value) });
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return true;
        }

        /// <summary>Calls a message on one script; a method that returns IEnumerator runs as a coroutine.
        /// False when the script has no such method.</summary>
        internal static bool Call(MonoBehaviour mb, string name, object value)
        {
            if (!Invoke(mb, name, value, out var result)) return false;
            if (result is IEnumerator routine) StartCoroutine(mb, routine, null);
            return true;
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            if (!Live(owner))
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine, methodName = name };
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, string method, object value)
        {
            if (!Invoke(owner, method, value, out var result)) { Debug.LogError("Coroutine '" + method + "' couldn't be started!"); return null; }
            return result is IEnumerator routine ? StartCoroutine(owner, routine, method) : null;
        }

        static void Advance(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext()) { Finish(co); return; }
            }
            catch (Exception e) { Debug.LogException(e); Finish(co); return; }
            if (co.done) return;
            co.waitFor = co.routine.Current;
            co.frame = frameCount;
            if (co.waitFor is WaitForSeconds w) co.resumeAt = time + w.seconds;
            else if (co.waitFor is Coroutine inner && !inner.done) inner.waiters.Add(co);
        }

        static void Finish(Coroutine co)
        {
            co.done = true;
            coroutines.Remove(co);
            foreach (var w in co.waiters)
                if (!w.done && w.waitFor == co && frameCount > w.frame) Advance(w);
        }

        static bool Ready(Coroutine co) => co.waitFor switch
        {
            WaitForSeconds _ => time >= co.resumeAt - 1e-6,
            Coroutine inner => inner.done,
            WWW www => www.isDone,
            _ => true
        };

        internal static void StopCoroutines(MonoBehaviour owner, string name) =>
            coroutines.RemoveAll(co => co.owner == owner && (name == null || co.methodName == name) && (co.done = true));

        internal static void InvokeRepeating(MonoBehaviour owner, string method, float delay, float rate) =>
            invokes.Add((owner, method, time + delay, rate));

        static void RunInvokes()
        {
            for (int i = 0; i < invokes.Count; i++)
            {
                var (owner, method, next, rate) = invokes[i];
                if (!owner) { invokes.RemoveAt(i--); continue; }
                if (!Live(owner) || time < next - 1e-6) continue;
                invokes[i] = (owner, method, next + rate, rate);
                Call(owner, method, null);
            }
        }

        // ---- physics, visibility and the mouse ----

        static void Triggers()
        {
            var colliders = components.OfType<Collider>().Where(c => c.enabled && Live(c)).ToArray();
            var bounds = colliders.Select(c => c.bounds).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            // Overlap is judged on world-space bounding boxes, not the colliders' shapes, and no
            // Rigidbody is needed, whereas Unity sends trigger messages only for shapes that truly
            // overlap and only when one of the pair has a Rigidbody.
            for (int i = 0; i < colliders.Length; i++)
                if (colliders[i].isTrigger)
                    for (int j = 0; j < colliders.Length; j++)
                        if (j != i && !(colliders[j].isTrigger && j < i) && colliders[i].go != colliders[j].go && bounds[i].Intersects(bounds[j]))
                            now.Add((colliders[i], colliders[j]));
            foreach (var pair in now.Where(p => !touching.Contains(p)).ToArray()) Contact(pair, "OnTriggerEnter");
            foreach (var pair in touching.Where(p => !now.Contains(p)).ToArray())
                if (pair.Item1.enabled && Live(pair.Item1) && pair.Item2.enabled && Live(pair.Item2)) Contact(pair, "OnTriggerExit");
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Contact((Collider a, Collider b) pair, string message)
        {
            pair.a.go.SendMessage(message, pair.b, SendMessageOptions.DontRequireReceiver);
            pair.b.go.SendMessage(message, pair.a, SendMessageOptions.DontRequireReceiver);
        }

        static void Visibility()
        {
            foreach (var r in components.OfType<Renderer>().ToArray())
            {
                // isVisible is kept only for renderers whose object has a script with
                // OnBecameVisible, and only the bounds center is tested; in Unity isVisible holds
                // for every renderer, and any part of its bounds in a camera's view counts.
                if (!Live(r) || !r.go.components.Any(c => c is MonoBehaviour && Methods(c.GetType(), "OnBecameVisible").Length > 0)) continue;
                bool seen = r.enabled && OnScreen(r.bounds.center);
                if (seen == r.isVisible) continue;
                r.isVisible = seen;
                r.go.SendMessage(seen ? "OnBecameVisible" : "OnBecameInvisible", null, SendMessageOptions.DontRequireReceiver);
            }
        }

        /// <summary>Whether a point lies inside the view of an enabled camera.</summary>
        public static bool OnScreen(Vector3 point) => Camera.allCameras.Any(cam =>
        {
            var v = cam.WorldToViewportPoint(point);
            return v.z > cam.nearClipPlane && v.z < cam.farClipPlane && v.x >= 0 && v.x <= 1 && v.y >= 0 && v.y <= 1;
        });

        /// <summary>The object under the mouse: the first collider hit on the layers a camera shows,
        /// trying the enabled cameras from the highest depth down.</summary>
        public static GameObject ObjectUnderMouse(Vector3 screenPoint)
        {
            foreach (var cam in Camera.allCameras.OrderByDescending(c => c.depth))
                if (Physics.Raycast(cam.ScreenPointToRay(screenPoint), out var hit, cam.farClipPlane, cam.cullingMask & ~(1 << 2)))
                    return hit.collider.gameObject;
            return null;
        }

        static void MouseEvents()
        {
            var over = ObjectUnderMouse(Input.mousePosition);
            if (over != hovered)
            {
                if (hovered) Send(hovered, "OnMouseExit");
                hovered = over;
                if (over) Send(over, "OnMouseEnter");
            }
            if (over) Send(over, "OnMouseOver");
            if (Input.GetKeyDown(KeyCode.Mouse0) && over) Send(pressed = over, "OnMouseDown");
            else if (Input.GetKey(KeyCode.Mouse0) && pressed) Send(pressed, "OnMouseDrag");
            // No OnMouseUpAsButton is sent; Unity also sends it when the button is released over
            // the object it was pressed on.
            if (Input.GetKeyUp(KeyCode.Mouse0) && pressed) { var p = pressed; pressed = null; Send(p, "OnMouseUp"); }
        }

        static void Send(GameObject go, string message) => go.SendMessage(message, null, SendMessageOptions.DontRequireReceiver);
    }
}
