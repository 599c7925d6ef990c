// Stand-in for the engine: the player loop that runs scripts frame by frame, with time, invokes and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    /// <summary>
    /// Plays the engine's part: RunFrame runs one frame (pending Starts, Updates, due Invokes, one
    /// step of each coroutine, due destroys); Reset empties the scene between runs.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<KeyValuePair<MonoBehaviour, KeyValuePair<string, float>>> invokes = new List<KeyValuePair<MonoBehaviour, KeyValuePair<string, float>>>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        internal static readonly List<AsyncOperation> operations = new List<AsyncOperation>();
        static int frame;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float resumeAt;
            public int readyFrame;
            public AsyncOperation operation;
        }

        public static void RunFrame(float seconds = 1f / 30f)
        {
            Time.Advance(seconds);
            frame++;
            foreach (MonoBehaviour b in LiveScripts())
                if (!b.started && Live(b))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            foreach (MonoBehaviour b in LiveScripts())
                if (b.started && Live(b))
                    Call(b, "Update");
            foreach (var invoke in invokes.ToArray())
                if (invoke.Value.Value <= Time.time && invokes.Remove(invoke) && !invoke.Key.isDestroyed)
                    Call(invoke.Key, invoke.Value.Key);
            foreach (AsyncOperation op in operations.ToArray())
                if (op.Advance())
                    operations.Remove(op);
            foreach (Routine r in routines.ToArray())
                if (r.readyFrame <= frame && (r.operation != null ? r.operation.isDone : r.resumeAt <= Time.time))
                    Step(r);
            foreach (var d in destroys.ToArray())
                if (d.Value <= Time.time && destroys.Remove(d))
                    DestroyNow(d.Key);
        }

        /// <summary>Destroys every object, as a scene unload does, and empties the timers and the saved preferences; time runs on.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null)
                    DestroyNow(go);
            foreach (GameObject go in objects)
            {
                go.isDestroyed = true;
                foreach (Component c in go.components)
                    c.isDestroyed = true;
            }
            objects.Clear();
            invokes.Clear();
            routines.Clear();
            destroys.Clear();
            operations.Clear();
            Time.timeScale = 1f;
            PlayerPrefs.DeleteAll();
            Application.Restart();
        }

        static bool Live(MonoBehaviour b) { return !b.isDestroyed && b.enabled && b.gameObject.activeInHierarchy; }

        static List<MonoBehaviour> LiveScripts()
        {
            List<MonoBehaviour> live = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is MonoBehaviour b && b.enabled && b.awoken)
                            live.Add(b);
            return live;
        }

        internal static void Wake(Component c)
        {
            c.awoken = true;
            Call(c, "Awake");
            if (c is Behaviour b && b.enabled && !c.isDestroyed && c.gameObject.activeInHierarchy)
                Call(c, "OnEnable");
        }

        /// <summary>Awake (once) and OnEnable down an object tree that became active; OnDisable when it went inactive.</summary>
        internal static void Activate(GameObject go, bool active)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c.isDestroyed)
                    continue;
                if (active && !c.awoken)
                    Wake(c);
                else if (c is Behaviour b && b.enabled)
                    Call(c, active ? "OnEnable" : "OnDisable");
            }
            foreach (Transform child in go.transform)
                if (child.gameObject.activeSelf)
                    Activate(child.gameObject, active);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float due)
        {
            invokes.Add(new KeyValuePair<MonoBehaviour, KeyValuePair<string, float>>(owner, new KeyValuePair<string, float>(method, due)));
        }

        /// <summary>Runs the coroutine up to its first yield at once, as the engine does.</summary>
        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Routine r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Step(r);
            return new Coroutine();
        }

        static void Step(Routine r)
        {
            if (r.owner.isDestroyed || !r.owner.gameObject.activeInHierarchy || !r.body.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            r.operation = r.body.Current as AsyncOperation;
            WaitForSeconds wait = r.body.Current as WaitForSeconds;
            r.resumeAt = wait != null ? Time.time + wait.seconds : Time.time;
            r.readyFrame = frame + 1;
        }

        internal static void DestroyLater(Object obj, float due)
        {
            destroys.Add(new KeyValuePair<Object, float>(obj, due));
        }

        /// <summary>
        /// No OnDestroy is sent here, whereas Unity calls OnDestroy on destroyed scripts that had
        /// woken. A Transform passed here is left as it is and nothing is logged, while Unity logs
        /// an error that a transform cannot be destroyed.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (!obj)
                return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy)
                    Activate(go, false);
                go.transform.Detach();
                Erase(go);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is Behaviour b && b.enabled && c.awoken && c.gameObject.activeInHierarchy)
                    Call(c, "OnDisable");
                c.gameObject.components.Remove(c);
                c.isDestroyed = true;
            }
            else if (!(obj is Component))
                obj.isDestroyed = true;
        }

        static void Erase(GameObject go)
        {
            foreach (Transform child in go.transform)
                Erase(child.gameObject);
            go.isDestroyed = true;
            foreach (Component c in go.components)
                c.isDestroyed = true;
            objects.Remove(go);
        }

        /// <summary>
        /// Copies an object tree with its components' field values; references into the copied tree
        /// point at the copies. The copy wakes once it is whole.
        /// </summary>
        internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation, Dictionary<Object, Object> copies)
        {
            GameObject copy = CopyTree(original, copies);
            foreach (KeyValuePair<Object, Object> pair in copies)
                if (pair.Key is Transform t)
                {
                    Transform tc = (Transform)pair.Value;
                    tc.localPosition = t.localPosition;
                    tc.localRotation = t.localRotation;
                    tc.localScale = t.localScale;
                }
                else if (pair.Key is Component source)
                    CopyFields(source, (Component)pair.Value, copies);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.name = original.name + "(Clone)";
            if (original.activeSelf)
            {
                copy.activeSelfValue = true;
                Activate(copy, true);
            }
            return copy;
        }

        static GameObject CopyTree(GameObject original, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag };
            copy.activeSelfValue = false;
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (Component c in original.components)
            {
                if (c is Transform)
                    continue;
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.Attach(copy);
                copy.components.Add(cc);
                copies[c] = cc;
            }
            foreach (Transform child in original.transform)
            {
                GameObject childCopy = CopyTree(child.gameObject, copies);
                childCopy.activeSelfValue = child.gameObject.activeSelf;
                childCopy.transform.parent = copy.transform;
            }
            return copy;
        }

        static void CopyFields(Component source, Component target, Dictionary<Object, Object> copies)
        {
            if (source is Behaviour b)
                ((Behaviour)target).enabledValue = b.enabledValue;
            // Each instance field declared below MonoBehaviour is copied, private and
            // unserializable ones included, while Unity's Instantiate copies only serialized
            // fields and leaves the rest at their initial values.
            for (Type t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(target, Remap(f.GetValue(source), copies));
        }

        /// <summary>
        /// Only arrays get a fresh copy, so a List field ends up as the same list in the original
        /// and the clone, whereas Unity gives the clone its own copy of a serialized list.
        /// </summary>
        static object Remap(object value, Dictionary<Object, Object> copies)
        {
            if (value is Object o && copies.TryGetValue(o, out Object copy))
                return copy;
            if (value is Array array && !array.GetType().GetElementType().IsValueType)
            {
                Array arrayCopy = (Array)array.Clone();
                for (int i = 0; i < arrayCopy.Length; i++)
                    arrayCopy.SetValue(Remap(arrayCopy.GetValue(i), copies), i);
                return arrayCopy;
            }
            return value;
        }

        /// <summary>
        /// Calls a script's method by name, public or not, with the value when the method takes one.
        /// Returns whether the script has such a method.
        /// </summary>
        internal static bool Call(object target, string method, object value = null, bool hasValue = false)
        {
            for (Type t = target.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo noArgument = null;
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != method)
                        continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 1 && hasValue && (value == null || ps[0].ParameterType.IsInstanceOfType(value)))
                        return Invoke(m, target, new[] { value });
                    if (ps.Length == 0)
                        noArgument = m;
                }
                if (noArgument != null)
                    return Invoke(noArgument, target, null);
            }
            return false;
        }

        static bool Invoke(MethodInfo m, object target, object[] args)
        {
            try
            {
                object result = m.Invoke(target, args);
                if (result is IEnumerator routine && target is MonoBehaviour owner)
                    StartRoutine(owner, routine);
            }
            catch (TargetInvocationException e)
            {
                // The script's exception leaves RunFrame and ends the frame there, unlike Unity,
                // which logs an exception thrown in a script callback and goes on with the other
                // scripts.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            return true;
        }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeScale = 1f;

        internal static void Advance(float seconds)
        {
            realtimeSinceStartup += seconds;
            deltaTime = seconds * timeScale;
            time += deltaTime;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>A scene load: progress rises a step each frame, holds at 0.9 until activation is allowed, then completes.</summary>
    public class AsyncOperation : YieldInstruction
    {
        public float progress { get; private set; }
        public bool isDone { get; private set; }
        public bool allowSceneActivation = true;
        internal string sceneName;

        internal bool Advance()
        {
            // Progress moves by a fixed 0.3 a frame and reaches 0.9 on the third, whatever is
            // loaded, whereas Unity's progress follows the real loading.
            if (progress < 0.9f)
                progress = Math.Min(0.9f, progress + 0.3f);
            else if (allowSceneActivation)
            {
                progress = 1f;
                isDone = true;
                // Only the level name changes and no objects are destroyed or created, unlike a
                // Unity scene load, which replaces the scene's objects.
                Application.loadedLevelName = sceneName;
            }
            return isDone;
        }
    }
}
