// Stand-in for the Unity engine (not Unity's code): the host's frame loop, object registry, deferred destroys, scene loads and log.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        /// <summary>
        /// Every frame advances time by this fixed step times timeScale, unlike Unity, where
        /// deltaTime is the measured frame time.
        /// </summary>
        public static float Step = 1f / 60;
        public static int FrameCount { get; private set; }
        public static List<string> Log { get; } = new List<string>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Camera> cameras = new List<Camera>();
        internal static readonly List<Collider2D> colliders = new List<Collider2D>();
        internal static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();

        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly HashSet<Object> pendingSet = new HashSet<Object>(ReferenceEqualityComparer.Instance);
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static int? pendingScene;
        static bool inFrame;

        public static IEnumerable<GameObject> Objects => objects.FindAll(g => !g.destroyed);

        internal static void Register(GameObject g) => objects.Add(g);

        internal static void Register(Component c)
        {
            if (c is MonoBehaviour b) behaviours.Add(b);
            else if (c is Camera cam) cameras.Add(cam);
            else if (c is Collider2D col) colliders.Add(col);
        }

        internal static void AddLog(object message) => Log.Add(message == null ? "Null" : message.ToString());

        public static void Run(int frames)
        {
            for (int i = 0; i < frames; i++) Frame();
        }

        public static void Frame()
        {
            if (inFrame) throw new InvalidOperationException("EngineLoop.Frame called inside a frame.");
            inFrame = true;
            try
            {
                Time.deltaTime = Step * Time.timeScale;
                Time.unscaledDeltaTime = Step;

                foreach (var b in behaviours.ToArray())
                {
                    if (b.started || !b.Alive || !b.go.activeInHierarchy) continue;
                    // Awake is never sent here; the stub only marks the behaviour as awoken,
                    // unlike Unity, which calls Awake before Start.
                    b.awoken = true;
                    if (!b.enabled) continue;
                    b.started = true;
                    Send(b, "Start");
                }

                // Only Update is sent each frame, whereas Unity also sends FixedUpdate and
                // LateUpdate.
                foreach (var b in behaviours.ToArray())
                    if (b.started && b.Alive && b.enabled && b.go.activeInHierarchy) Send(b, "Update");

                for (int i = 0; i < pendingDestroy.Count; i++) DestroyNow(pendingDestroy[i]);
                pendingDestroy.Clear();
                pendingSet.Clear();
                Compact();

                if (pendingScene is int index)
                {
                    pendingScene = null;
                    LoadSceneNow(index);
                }

                Time.now += Step * Time.timeScale;
                Time.deltaTime = Step * Time.timeScale;
                Input.EndFrame();
                FrameCount++;
            }
            finally { inFrame = false; }
        }

        public static void Reset()
        {
            foreach (var g in objects) Kill(g);
            objects.Clear();
            behaviours.Clear();
            cameras.Clear();
            colliders.Clear();
            pendingDestroy.Clear();
            pendingSet.Clear();
            pendingScene = null;
            Log.Clear();
            Input.Reset();
            Time.now = 0;
            Time.timeScale = 1;
            Time.deltaTime = Step;
            Time.unscaledDeltaTime = Step;
            FrameCount = 0;
        }

        internal static void QueueDestroy(Object obj)
        {
            if (!obj || !pendingSet.Add(obj)) return;
            pendingDestroy.Add(obj);
        }

        internal static void RequestScene(int index)
        {
            if (inFrame) pendingScene = index;
            else LoadSceneNow(index);
        }

        static void LoadSceneNow(int index)
        {
            if (!scenes.TryGetValue(index, out var build))
            {
                AddLog("Scene with build index " + index + " couldn't be loaded because it has not been registered.");
                return;
            }
            var old = objects.ToArray();
            foreach (var g in old)
                if (!g.destroyed) CallOnDestroy(g.components);
            foreach (var g in objects.ToArray()) Kill(g);
            pendingDestroy.Clear();
            pendingSet.Clear();
            Compact();
            build();
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject g)
            {
                var all = new List<GameObject>();
                Collect(g, all);
                foreach (var x in all) CallOnDestroy(x.components);
                g.tr.Attach(null);
                foreach (var x in all) Kill(x);
            }
            else if (obj is Component c)
            {
                if (c is Transform || c.go == null) return;
                CallOnDestroy(new List<Component> { c });
                c.go.components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        static void Collect(GameObject g, List<GameObject> into)
        {
            into.Add(g);
            foreach (var child in g.tr.children) Collect(child.go, into);
        }

        static void Kill(GameObject g)
        {
            g.destroyed = true;
            foreach (var c in g.components) c.destroyed = true;
        }

        static void CallOnDestroy(List<Component> components)
        {
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour b && !b.destroyed && (b.awoken || b.go.activeInHierarchy)) Send(b, "OnDestroy");
        }

        static void Compact()
        {
            objects.RemoveAll(g => g.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            cameras.RemoveAll(c => c.destroyed);
            colliders.RemoveAll(c => c.destroyed);
        }

        static MethodInfo Message(Type type, string name)
        {
            if (messages.TryGetValue((type, name), out var m)) return m;
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                                null, Type.EmptyTypes, null);
            return messages[(type, name)] = m;
        }

        static void Send(MonoBehaviour b, string name)
        {
            var m = Message(b.GetType(), name);
            if (m == null) return;
            try { m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null); }
            catch (Exception e) { LogException(e); }
        }

        static void LogException(Exception e)
        {
            string text = e.GetType().Name + ": " + e.Message;
            var frames = new StackTrace(e, true).GetFrames();
            int shown = 0;
            foreach (var f in frames)
            {
                var m = f.GetMethod();
                if (m == null || m.DeclaringType == null || m.DeclaringType.Assembly == typeof(EngineLoop).Assembly || m.DeclaringType.Namespace?.StartsWith("System") == true || m.Name.StartsWith("InvokeStub")) continue;
                string file = f.GetFileName();
                text += "\n" + m.DeclaringType?.FullName + "." + m.Name + " ()"
                        + (file != null ? " (at " + Path.GetFileName(file) + ":" + f.GetFileLineNumber() + ")" : "");
                if (++shown == 2) break;
            }
            Log.Add(text);
        }
    }
}
