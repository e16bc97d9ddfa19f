// Stand-in for the game engine's player loop. The host (the example or a test) plays the engine's
// part with it: it builds prefabs and scene objects, sets their serialized fields, registers
// resources, runs frames and sends the app's pause and resume. Async continuations of the game's
// scripts run on the frame, as on the engine's main thread.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class Engine
    {
        private const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        private static readonly List<GameObject> _objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> _pendingStart = new List<MonoBehaviour>();
        private static readonly List<Object> _pendingDestroy = new List<Object>();
        private static readonly Dictionary<string, Object> _resources = new Dictionary<string, Object>();
        private static MainThreadContext _context = new MainThreadContext();

        /// <summary>
        /// The mobile SDK stand-in listens here for the app going to background and back.
        /// </summary>
        internal static event Action<bool> ApplicationPaused;

        /// <summary>
        /// Clears the scene, the clock and the registered resources, and makes the calling thread
        /// the main thread.
        /// </summary>
        public static void Reset(string persistentDataPath)
        {
            foreach (var go in _objects)
            {
                go._destroyed = true;
                go._components.ForEach(c => c._destroyed = true);
            }
            _objects.Clear();
            _pendingStart.Clear();
            _pendingDestroy.Clear();
            _resources.Clear();
            Time.time = 0f;
            Time.frameCount = 0;
            Directory.CreateDirectory(persistentDataPath);
            Application.persistentDataPath = persistentDataPath;
            _context = new MainThreadContext();
            SynchronizationContext.SetSynchronizationContext(_context);
        }

        /// <summary>
        /// A new root object that stands for a prefab asset: it gets no messages until instantiated.
        /// </summary>
        public static GameObject CreatePrefab(string name)
        {
            var prefab = new GameObject(name);
            prefab._isAsset = true;
            return prefab;
        }

        public static void RegisterResource(string path, Object asset)
        {
            _resources[path] = asset;
        }

        /// <summary>
        /// Sets a field as the editor's serialized data would, private fields of base types included.
        /// </summary>
        public static void SetField(object target, string fieldName, object value)
        {
            FindField(target.GetType(), fieldName).SetValue(target, value);
        }

        /// <summary>
        /// Runs one frame. The calling thread becomes the main thread, if a test runner had put its
        /// own context on it.
        /// </summary>
        public static void Frame(float deltaTime = 0.05f)
        {
            SynchronizationContext.SetSynchronizationContext(_context);
            Time.frameCount++;
            // The clock moves by the given step, 0.05 seconds unless told otherwise, and not by
            // real elapsed time as Unity's clock does. RunUntil's limit is counted in these steps,
            // so its default of 60 seconds comes to about 1200 frames.
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;

            foreach (var behaviour in _pendingStart.ToList())
            {
                _pendingStart.Remove(behaviour);
                if (behaviour != null && behaviour.gameObject.activeInHierarchy && !behaviour._started)
                {
                    behaviour._started = true;
                    SendMessage(behaviour, "Start");
                }
            }

            // A frame waits for the network while an async operation is under way and has nothing
            // ready to run.
            var watch = Stopwatch.StartNew();
            // Unity's player loop never stalls on pending async work, but here a frame can block
            // its thread, sleeping 1 ms at a time for up to 10 seconds of real time. It does so
            // while the context counts operations that were started and not yet completed and its
            // queue is empty. After that, every queued continuation runs before coroutines step,
            // including any posted while the queue is being drained.
            while (_context.Outstanding > 0 && _context.Queue.IsEmpty && watch.ElapsedMilliseconds < 10000)
                Thread.Sleep(1);
            while (_context.Queue.TryDequeue(out var work))
                work.Key(work.Value);

            foreach (var behaviour in LiveObjects().SelectMany(go => go._components).OfType<MonoBehaviour>().ToList())
            {
                if (!behaviour._destroyed)
                    behaviour.StepCoroutines();
            }

            foreach (var obj in _pendingDestroy.ToList())
                DestroyNow(obj);
            _pendingDestroy.Clear();
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++)
                Frame();
        }

        /// <summary>
        /// Runs frames until the condition holds or the clock has run the given seconds.
        /// </summary>
        public static bool RunUntil(Func<bool> condition, float maxSeconds = 60f)
        {
            float end = Time.time + maxSeconds;
            while (!condition())
            {
                if (Time.time >= end)
                    return false;
                Frame();
            }
            return true;
        }

        /// <summary>
        /// Sends OnApplicationPause to every live behaviour, as the engine does when the app goes to
        /// background (true) or comes back (false).
        /// </summary>
        public static void SendApplicationPause(bool paused)
        {
            foreach (var behaviour in LiveObjects().SelectMany(go => go._components).OfType<MonoBehaviour>().ToList())
                SendMessage(behaviour, "OnApplicationPause", paused);
            if (ApplicationPaused != null)
                ApplicationPaused(paused);
        }

        internal static Object LoadResource(string path)
        {
            Object asset;
            if (_resources.TryGetValue(path, out asset))
                return asset;
            string folder = Path.Combine(AppContext.BaseDirectory, "Assets", "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(folder)
                ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault()
                : null;
            // A path that was not registered is looked up on disk in Assets/Resources under the
            // program's base directory, where the first file of that name with any extension is
            // used. That file always comes back as a TextAsset holding its text, whereas Unity's
            // Resources.Load returns the asset's imported type. With no match the result is null.
            return file == null ? null : new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
        }

        internal static void Register(GameObject go)
        {
            _objects.Add(go);
        }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            return _objects.Where(go => !go._destroyed && go.activeInHierarchy).ToList();
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            for (; type != null; type = type.BaseType)
            {
                var method = type.GetMethods(AnyInstance | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == name);
                if (method != null)
                    return method;
            }
            return null;
        }

        private static FieldInfo FindField(Type type, string name)
        {
            for (; type != null; type = type.BaseType)
            {
                var field = type.GetField(name, AnyInstance | BindingFlags.DeclaredOnly);
                if (field != null)
                    return field;
            }
            throw new MissingFieldException(name);
        }

        private static void SendMessage(MonoBehaviour behaviour, string message, params object[] args)
        {
            var method = FindMethod(behaviour.GetType(), message);
            if (method != null && method.GetParameters().Length == args.Length)
                method.Invoke(behaviour, args);
        }

        internal static void Enable(Component component)
        {
            var behaviour = component as MonoBehaviour;
            if (behaviour == null || behaviour._destroyed)
                return;
            if (!behaviour._awoken)
            {
                behaviour._awoken = true;
                SendMessage(behaviour, "Awake");
            }
            if (behaviour.gameObject.activeInHierarchy)
            {
                SendMessage(behaviour, "OnEnable");
                if (!behaviour._started)
                    _pendingStart.Add(behaviour);
            }
        }

        private static void Disable(Component component)
        {
            var behaviour = component as MonoBehaviour;
            if (behaviour == null)
                return;
            SendMessage(behaviour, "OnDisable");
            behaviour.StopAllCoroutines();
        }

        private static List<GameObject> Tree(GameObject root)
        {
            var tree = new List<GameObject> { root };
            for (int i = 0; i < tree.Count; i++)
                tree.AddRange(tree[i].transform._children.Select(t => t.gameObject));
            return tree;
        }

        /// <summary>
        /// Applies a change of activity or parent and sends the messages of every object under it
        /// that became live or stopped being live.
        /// </summary>
        internal static void ChangeHierarchy(GameObject root, Action change)
        {
            var tree = Tree(root);
            var wasLive = tree.Where(go => go.activeInHierarchy).ToList();
            change();
            foreach (var go in tree)
            {
                bool isLive = go.activeInHierarchy;
                if (wasLive.Contains(go) != isLive)
                {
                    foreach (var component in go._components.ToList())
                    {
                        if (isLive)
                            Enable(component);
                        else
                            Disable(component);
                    }
                }
            }
        }

        internal static void Destroy(Object obj, bool immediate)
        {
            if (obj == null)
                return;
            if (immediate)
                DestroyNow(obj);
            else if (!_pendingDestroy.Contains(obj))
                _pendingDestroy.Add(obj);
        }

        private static void DestroyNow(Object obj)
        {
            if (obj == null)
                return;
            var go = obj as GameObject;
            if (go == null)
            {
                var component = (Component)obj;
                if (component.gameObject.activeInHierarchy)
                    Disable(component);
                SendDestroy(component);
                component.gameObject._components.Remove(component);
                return;
            }
            var tree = Tree(go);
            if (go.activeInHierarchy)
                tree.ForEach(g => g._components.ToList().ForEach(Disable));
            tree.ForEach(g => g._components.ToList().ForEach(SendDestroy));
            if (go.transform._parent != null)
                go.transform._parent._children.Remove(go.transform);
            tree.ForEach(g => g._destroyed = true);
            _objects.RemoveAll(g => g._destroyed);
        }

        private static void SendDestroy(Component component)
        {
            var behaviour = component as MonoBehaviour;
            if (behaviour != null && behaviour._awoken)
                SendMessage(behaviour, "OnDestroy");
            component._destroyed = true;
        }

        /// <summary>
        /// Copies the object's whole tree with its components. References between objects of the
        /// tree point to the copies; other references are kept. The copy gets no parent.
        /// </summary>
        internal static Object Clone(Object original)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copies = new List<GameObject>();
            GameObject root = CopyTree(source, null, map, copies);
            foreach (var component in copies.SelectMany(go => go._components))
                Remap(component, map);
            foreach (var go in copies)
            {
                if (go.activeInHierarchy)
                    go._components.ToList().ForEach(Enable);
            }
            return original is GameObject ? root : map[original];
        }

        private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<GameObject> copies)
        {
            var copy = new GameObject(source.name);
            copy._activeSelf = source._activeSelf;
            copy._components.Clear();
            map[source] = copy;
            copies.Add(copy);
            foreach (var component in source._components)
            {
                var clone = (Component)component.ShallowCopy();
                clone.gameObject = copy;
                clone.OnCloned();
                map[component] = clone;
                copy._components.Add(clone);
            }
            copy.transform = (Transform)map[source.transform];
            copy.transform._parent = parent;
            if (parent != null)
                parent._children.Add(copy.transform);
            foreach (var child in source.transform._children)
                CopyTree(child.gameObject, copy.transform, map, copies);
            return copy;
        }

        private static void Remap(Component component, Dictionary<Object, Object> map)
        {
            for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (var field in type.GetFields(AnyInstance | BindingFlags.DeclaredOnly))
                {
                    Object target = field.GetValue(component) as Object;
                    if (target is object && map.ContainsKey(target))
                        field.SetValue(component, map[target]);
                }
            }
        }

        private sealed class MainThreadContext : SynchronizationContext
        {
            internal readonly ConcurrentQueue<KeyValuePair<SendOrPostCallback, object>> Queue = new ConcurrentQueue<KeyValuePair<SendOrPostCallback, object>>();
            internal int Outstanding;

            public override void Post(SendOrPostCallback d, object state)
            {
                Queue.Enqueue(new KeyValuePair<SendOrPostCallback, object>(d, state));
            }

            public override void OperationStarted()
            {
                Interlocked.Increment(ref Outstanding);
            }

            public override void OperationCompleted()
            {
                Interlocked.Decrement(ref Outstanding);
            }

            public override SynchronizationContext CreateCopy()
            {
                return this;
            }
        }
    }
}
