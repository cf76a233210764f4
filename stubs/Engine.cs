// Stand-in for the Unity engine's player loop and scene loading: the host registers scenes built in
// code, loads them and runs the frames. Not a Unity API; the example host and the tests call it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        private static readonly List<Behaviour> _behaviours = new List<Behaviour>();
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly List<Object> _toDestroy = new List<Object>();
        private static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
        private static KeyCode _pressNext;
        private static bool _building;
        internal static bool playing;
        internal static int frame;
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static bool QuitRequested { get; internal set; }
        public static IEnumerable<GameObject> Objects => objects.Where(o => !o.destroyed).ToList();

        public static void RegisterScene(string name, Action build) => _scenes[name] = build;
        public static void PressKey(KeyCode key) => _pressNext = key;

        public static void LoadScene(string name)
        {
            foreach (GameObject go in objects.ToList().Where(o => !Root(o).keep)) Remove(go);
            Time.timeSinceLevelLoad = 0f;
            playing = true;
            _building = true;
            try { _scenes[name](); }
            finally { _building = false; }
            foreach (Behaviour behaviour in _behaviours.ToList()) Wake(behaviour);
        }

        public static void Frame(float deltaTime)
        {
            frame++;
            Time.unscaledDeltaTime = deltaTime;
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.realtimeSinceStartup += deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;
            Input.pressed = _pressNext;
            _pressNext = KeyCode.None;

            foreach (Behaviour b in _behaviours.ToList().Where(b => b.awoken && !b.started && Live(b)))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (Behaviour b in _behaviours.ToList().Where(b => b.started && Live(b))) Call(b, "Update");
            foreach (Coroutine c in _coroutines.ToList()) Resume(c);
            DG.Tweening.DOTween.Update(Time.deltaTime, deltaTime, frame);
            foreach (AsyncOperation load in loads.ToList())
            {
                // The first frame after the request sets progress to 0.9, and the next frame loads
                // the scene if activation is allowed. Unity's loading takes as many frames as the
                // load needs.
                if (load.progress < 0.9f) load.progress = 0.9f;
                else if (load.allowSceneActivation)
                {
                    loads.Remove(load);
                    LoadScene(load.scene);
                    load.progress = 1f;
                    load.isDone = true;
                }
            }
            // Only GameObjects can be destroyed here. A component passed to Object.Destroy fails
            // this cast and throws, while Unity removes just that component and keeps its object.
            foreach (Object o in _toDestroy.ToList()) Remove((GameObject)o);
            _toDestroy.Clear();
            Input.pressed = KeyCode.None;
        }

        // A prefab (one object, no children): kept out of the scene and its loop.
        public static void Asset(GameObject go)
        {
            objects.Remove(go);
            foreach (Component c in go.components) _behaviours.Remove(c as Behaviour);
        }

        public static void Reset()
        {
            foreach (GameObject go in objects.ToList()) Remove(go);
            _behaviours.Clear();
            _coroutines.Clear();
            _toDestroy.Clear();
            loads.Clear();
            DG.Tweening.DOTween.tweens.Clear();
            QuitRequested = playing = false;
            Time.timeScale = 1f;
            Time.realtimeSinceStartup = Time.timeSinceLevelLoad = 0f;
            Input.pressed = _pressNext = KeyCode.None;
            Input.mousePosition = Vector3.zero;
            Application.platform = RuntimePlatform.Android;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            AudioListener.volume = 1f;
        }

        public static void Set(object target, string field, object value)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo info = type.GetField(field, Members);
                if (info == null) continue;
                info.SetValue(target, info.FieldType.IsEnum && value is string name ? Enum.Parse(info.FieldType, name) : value);
                return;
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }

        internal static void Added(Component component)
        {
            if (!(component is Behaviour behaviour)) return;
            _behaviours.Add(behaviour);
            if (!_building) Wake(behaviour);
        }

        internal static void ActiveChanged(GameObject go, bool active)
        {
            // When an object is deactivated, its behaviours get no OnDisable call, although Unity
            // calls OnDisable on each enabled one.
            if (_building || !active) return;
            foreach (Behaviour b in Hierarchy(go).SelectMany(o => o.components).OfType<Behaviour>().ToList())
            {
                if (!b.awoken) Wake(b);
                else if (b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
            }
        }

        internal static IEnumerable<T> Find<T>() where T : Object =>
            objects.Where(o => !o.destroyed && o.activeInHierarchy).SelectMany(o => o.components).OfType<T>();

        internal static void DestroyLater(Object obj)
        {
            if (obj != null) _toDestroy.Add(obj);
        }

        // A copy of a prefab: its components as they are, then woken.
        internal static GameObject Clone(GameObject original)
        {
            // The copy always gets a new RectTransform at the origin with scale one and no
            // children. Unity's Instantiate copies the original's transform values and its whole
            // hierarchy.
            GameObject go = new GameObject(original.name + "(Clone)", typeof(RectTransform));
            foreach (Component c in original.components.Skip(1))
            {
                // MemberwiseClone also copies the awoken, started and destroyed flags. A copy of a
                // live, already woken object therefore skips Awake in Wake, and its reference
                // fields such as lists stay shared with the original, unlike Unity.
                Component copy = (Component)c.CloneRaw();
                copy.gameObject = go;
                go.components.Add(copy);
            }
            foreach (Behaviour b in go.components.OfType<Behaviour>().ToList())
            {
                _behaviours.Add(b);
                Wake(b);
            }
            return go;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
            _coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        private static void Wake(Behaviour b)
        {
            if (b.awoken || b.destroyed || !b.gameObject.activeInHierarchy) return;
            b.awoken = true;
            for (Type type = b.GetType(); type != typeof(Behaviour); type = type.BaseType)
                foreach (FieldInfo field in type.GetFields(Members))
                    if ((field.IsPublic || field.IsDefined(typeof(SerializeField))) && field.GetValue(b) == null)
                    {
                        if (field.FieldType == typeof(string)) field.SetValue(b, "");
                        else if (field.FieldType.IsArray) field.SetValue(b, Array.CreateInstance(field.FieldType.GetElementType(), 0));
                        else if (field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(List<>)) field.SetValue(b, Activator.CreateInstance(field.FieldType));
                    }
            Call(b, "Awake");
            if (b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
        }

        private static void Resume(Coroutine c)
        {
            if (!c.done && c.frame == frame) return;
            if (c.done) { }
            else if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
            {
                c.done = true;
            }
            else if (c.wait is WaitForSeconds seconds)
            {
                c.waited += Time.deltaTime;
                if (c.waited >= seconds.seconds - 1e-4f) Step(c);
            }
            else if (c.wait is WaitForSecondsRealtime realtime)
            {
                c.waited += Time.unscaledDeltaTime;
                if (c.waited >= realtime.seconds - 1e-4f) Step(c);
            }
            else Step(c);
            if (c.done) _coroutines.Remove(c);
        }

        private static void Step(Coroutine c)
        {
            if (c.routine.MoveNext())
            {
                c.wait = c.routine.Current;
                c.waited = 0f;
                c.frame = frame;
            }
            else c.done = true;
        }

        private static bool Live(Behaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        private static void Call(Behaviour b, string method)
        {
            for (Type type = b.GetType(); type != typeof(Behaviour); type = type.BaseType)
            {
                MethodInfo info = type.GetMethod(method, Members, null, Type.EmptyTypes, null);
                if (info == null) continue;
                info.Invoke(b, null);
                return;
            }
        }

        private static void Remove(GameObject go)
        {
            if (go.destroyed) return;
            foreach (GameObject o in Hierarchy(go).ToList())
            {
                o.destroyed = true;
                objects.Remove(o);
                foreach (Component c in o.components.ToList()) RemoveComponent(c);
            }
            go.transform.parent?.children.Remove(go.transform);
        }

        private static void RemoveComponent(Component c)
        {
            // Destroying an active behaviour calls only OnDestroy, whereas Unity calls OnDisable
            // first.
            if (c is Behaviour b && b.awoken && !c.destroyed) Call(b, "OnDestroy");
            c.destroyed = true;
            if (!(c is Transform)) c.gameObject.components.Remove(c);
            _behaviours.Remove(c as Behaviour);
            _coroutines.RemoveAll(r => r.owner == c);
        }

        private static IEnumerable<GameObject> Hierarchy(GameObject go) =>
            new[] { go }.Concat(go.transform.children.ToList().SelectMany(t => Hierarchy(t.gameObject)));

        private static GameObject Root(GameObject go) => go.transform.parent == null ? go : Root(go.transform.parent.gameObject);
    }
}
