// Stand-in for the Unity engine's player loop (UnityEngine): scene loading, the lifecycle and its
// messages, the serializer's filling and copying, coroutines and the frame. Driven by Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static List<Object> toDestroy = new List<Object>();
        internal static string activeScene = "", sceneToLoad;
        internal static bool building;
        static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static IEnumerable<GameObject> Live() { return objects.Where(o => o.live).ToList(); }
        static IEnumerable<MonoBehaviour> Running() { return Live().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.isEnabled).ToList(); }

        // ---- messages ----
        static MethodInfo Find(Type type, string message)
        {
            if (messages.TryGetValue((type, message), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(Declared).Where(m => m.Name == message && m.GetParameters().Length <= 1).OrderByDescending(m => m.GetParameters().Length).FirstOrDefault();
            }
            return messages[(type, message)] = found;
        }

        internal static void Send(Component c, string message, object arg = null)
        {
            MethodInfo m = c is MonoBehaviour ? Find(c.GetType(), message) : null;
            if (m == null || c.destroyed) return;
            try
            {
                object result = m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null);
                if (result is IEnumerator) StartCoroutine((MonoBehaviour)c, (IEnumerator)result);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
        }

        internal static void Report(Exception e)
        {
            Host.errors.Add(e);
            Console.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        // ---- lifecycle ----
        internal static void Awaken(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b == null || b.awoken) return;
            b.awoken = true;
            Send(b, "Awake");
            if (b.isEnabled && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
        }

        static void AwakenTree(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToList()) Awaken(c);
            foreach (Transform child in go.transform.children.ToList()) AwakenTree(child.gameObject);
        }

        internal static List<Behaviour> Running(GameObject go)
        {
            return go.GetComponentsInChildren<Behaviour>(true).Where(b => b.awoken && b.isActiveAndEnabled).ToList();
        }

        internal static void ActiveChanged(GameObject go, List<Behaviour> before)
        {
            if (!go.live) return;
            if (go.activeInHierarchy)
            {
                foreach (Behaviour b in go.GetComponentsInChildren<Behaviour>(true).Where(b => b.awoken && b.isActiveAndEnabled && !before.Contains(b)))
                {
                    Send(b, "OnEnable");
                }
                AwakenTree(go);
            }
            else
            {
                foreach (Behaviour b in before) Send(b, "OnDisable");
                coroutines.Where(c => c.owner.gameObject.transform.root == go.transform.root && !c.owner.gameObject.activeInHierarchy).ToList().ForEach(c => c.done = true);
            }
        }

        internal static void Destroy(Object o)
        {
            if (o && !toDestroy.Contains(o)) toDestroy.Add(o);
        }

        static void DestroyNow(Object o)
        {
            if (!o) return;
            GameObject go = o as GameObject;
            List<Component> gone = go != null ? go.GetComponentsInChildren<Component>(true).ToList() : new List<Component> { (Component)o };
            foreach (Behaviour b in gone.OfType<Behaviour>().Where(b => b.awoken && b.isActiveAndEnabled)) Send(b, "OnDisable");
            foreach (Behaviour b in gone.OfType<Behaviour>().Where(b => b.awoken)) Send(b, "OnDestroy");
            foreach (Component c in gone)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                if (c is Transform)
                {
                    c.gameObject.destroyed = true;
                    objects.Remove(c.gameObject);
                }
            }
            if (go != null && go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
        }

        internal static void LoadScene(string name)
        {
            foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.isAsset && !o.transform.root.gameObject.dontDestroy).ToList())
            {
                DestroyNow(go);
            }
            coroutines.RemoveAll(c => c.owner.destroyed);
            activeScene = name;
            // Every load empties the Resources folders, so assets listed for LoadAll have to be
            // listed again, as by the scene's build action, unlike Unity, whose Resources stay
            // loadable across scene loads.
            Resources.folders.Clear();
            building = true;
            try
            {
                scenes[name]();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject go in objects.Where(o => o.transform.parent == null && o.live).ToList()) AwakenTree(go);
        }

        // ---- serialization ----
        static bool Serialized(FieldInfo f, Type owner)
        {
            if (f.IsNotSerialized || f.IsStatic || typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
            // Any non-static field declared in a type of this engine's own assembly counts as
            // serialized, private ones included, unlike Unity, which serializes only public or
            // [SerializeField] fields whatever the assembly.
            return owner.Assembly == typeof(Engine).Assembly || f.IsPublic || f.IsDefined(typeof(SerializeField));
        }

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Declared).Where(f => Serialized(f, t))) yield return f;
            }
        }

        static bool Fillable(Type t)
        {
            return t == typeof(string) || t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                || (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t));
        }

        internal static void FillSerialized(object target, int depth = 0)
        {
            if (depth > 7) return;
            foreach (FieldInfo f in Fields(target.GetType()).Where(f => Fillable(f.FieldType) && f.GetValue(target) == null))
            {
                object value = f.FieldType == typeof(string) ? "" : f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : create(f.FieldType);
                if (!f.FieldType.IsArray && f.FieldType != typeof(string)) FillSerialized(value, depth + 1);
                f.SetValue(target, value);
            }
        }

        // As Unity's serializer, without the constructor where the class has no parameterless one.
        static object create(Type t)
        {
            return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
        }

        static object Copy(object value, Dictionary<Object, Object> map)
        {
            if (value == null) return null;
            if (value is Object) return map.TryGetValue((Object)value, out Object mapped) ? mapped : value;
            Type t = value.GetType();
            if (t.IsArray)
            {
                Array source = (Array)value, copy = Array.CreateInstance(t.GetElementType(), source.Length);
                for (int i = 0; i < source.Length; i++) copy.SetValue(Copy(source.GetValue(i), map), i);
                return copy;
            }
            if (value is IList && t.IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value) copy.Add(Copy(item, map));
                return copy;
            }
            if (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && t != typeof(string))
            {
                object copy = create(t);
                CopyFields(value, copy, map);
                return copy;
            }
            // Anything else is shared by reference, including an instance of a class without
            // [Serializable] held in a serialized field, unlike Unity's Instantiate, which leaves
            // such a field at the value the new object's initialiser gives.
            return value;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Fields(from.GetType())) f.SetValue(to, Copy(f.GetValue(from), map));
        }

        internal static Object Instantiate(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            bool wasBuilding = building;
            building = true;
            GameObject clone = Clone(source, null, map);
            clone.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component).ToList())
            {
                CopyFields(pair.Key, pair.Value, map);
                if (pair.Key is Behaviour) ((Behaviour)pair.Value).isEnabled = ((Behaviour)pair.Key).isEnabled;
            }
            building = wasBuilding;
            if (clone.live) AwakenTree(clone);
            return original is GameObject ? clone : map[original];
        }

        static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            go.tag = source.tag;
            go.layer = source.layer;
            go.active = source.active;
            map[source] = go;
            map[source.transform] = go.transform;
            if (parent != null)
            {
                go.transform.parentTransform = parent;
                parent.children.Add(go.transform);
            }
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObject = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children) Clone(child.gameObject, go.transform, map);
            return go;
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                bool more;
                try
                {
                    more = c.stack.Peek().MoveNext();
                }
                catch (Exception e)
                {
                    Report(e);
                    more = false;
                    c.stack.Clear();
                }
                if (!more)
                {
                    if (c.stack.Count > 0) c.stack.Pop();
                    if (c.stack.Count == 0) c.done = true;
                    continue;
                }
                object current = c.stack.Peek().Current;
                c.frame = Time.frameCount;
                if (current is WaitForSeconds) c.waitUntil = Time.time + ((WaitForSeconds)current).seconds;
                if (current is IEnumerator)
                {
                    c.stack.Push((IEnumerator)current);
                    continue;
                }
                // Any other yielded value, such as null or a yield instruction other than
                // WaitForSeconds, resumes the coroutine on the next frame, unlike Unity, which
                // makes WaitUntil, WaitWhile and WaitForEndOfFrame wait for their own condition or
                // point in the frame.
                return;
            }
        }

        // ---- the frame ----
        internal static void Step()
        {
            Time.Advance();
            foreach (MonoBehaviour b in Running().Where(b => !b.started))
            {
                if (!b.isActiveAndEnabled || b.destroyed) continue;
                b.started = true;
                Send(b, "Start");
            }
            // FixedUpdate and the physics step run exactly once per frame whenever the time scale
            // is above zero, unlike Unity, which runs them zero or more times a frame to keep pace
            // with Time.fixedDeltaTime.
            if (Time.timeScale > 0)
            {
                foreach (MonoBehaviour b in Running()) if (b.isActiveAndEnabled) Send(b, "FixedUpdate");
                Physics2D.Step();
            }
            if (Input.mouseDown) Physics2D.Mouse("OnMouseDown");
            else if (Input.mouseHeld) Physics2D.Mouse("OnMouseDrag");
            if (Input.mouseUp) Physics2D.Mouse("OnMouseUp");
            foreach (MonoBehaviour b in Running()) if (b.isActiveAndEnabled && b.started) Send(b, "Update");
            foreach (Coroutine c in coroutines.ToList())
            {
                if (!c.done && (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)) c.done = true;
                if (!c.done && c.frame != Time.frameCount && Time.time >= c.waitUntil - 1e-4f)
                {
                    c.waitUntil = 0;
                    Advance(c);
                }
            }
            coroutines.RemoveAll(c => c.done);
            DG.Tweening.DOTween.Step();
            foreach (MonoBehaviour b in Running()) if (b.isActiveAndEnabled && b.started) Send(b, "LateUpdate");
            Gizmos.drawn.Clear();
            // OnDrawGizmos is sent every frame in the running game here, unlike Unity, which calls
            // it only in the Editor, where gizmos are shown.
            foreach (MonoBehaviour b in Running()) Send(b, "OnDrawGizmos");
            List<Object> destroying = toDestroy.ToList();
            toDestroy.Clear();
            destroying.ForEach(DestroyNow);
            if (sceneToLoad != null)
            {
                string name = sceneToLoad;
                sceneToLoad = null;
                LoadScene(name);
            }
            Input.EndFrame();
        }
    }
}
