// Stand-in for the game engine's object model (UnityEngine): objects, game objects, components,
// MonoBehaviour messages and coroutines, transforms. The engine cannot run here; Engine.cs runs the
// frames. Transforms compose positions by translation only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool _destroyed;

        public string name { get; set; }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Engine.Clone(original);
        }

        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj, false);
        }

        public static void DestroyImmediate(Object obj)
        {
            Engine.Destroy(obj, true);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // There is a single scene, so nothing is ever unloaded.
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.LiveObjects().SelectMany(go => go._components).OfType<T>().FirstOrDefault();
        }

        internal Object ShallowCopy()
        {
            return (Object)MemberwiseClone();
        }

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aIsNull = a is null || a._destroyed;
            bool bIsNull = b is null || b._destroyed;
            if (aIsNull || bIsNull)
                return aIsNull && bIsNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object obj)
        {
            return obj != null;
        }

        /// <summary>
        /// Compares references only, so a destroyed object's Equals(null) is false here, whereas in
        /// Unity Equals matches ==, which treats a destroyed object as null.
        /// </summary>
        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return RuntimeHelpers.GetHashCode(this);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        internal bool _isAsset;

        public GameObject(string name)
        {
            this.name = name;
            transform = new RectTransform();
            transform.gameObject = this;
            _components.Add(transform);
            Engine.Register(this);
        }

        public Transform transform { get; internal set; }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        /// <summary>
        /// Objects under a prefab root are assets: they are never live and get no messages.
        /// </summary>
        public bool activeInHierarchy
        {
            get
            {
                var parent = transform.parent;
                return _activeSelf && (parent == null ? !_isAsset : parent.gameObject.activeInHierarchy);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            // The name is copied once, so renaming the game object later leaves the component's
            // name unchanged, whereas in Unity a component's name always is its game object's
            // name.
            component.name = name;
            _components.Add(component);
            if (activeInHierarchy)
                Engine.Enable(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return _components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value)
                return;
            Engine.ChangeHierarchy(this, () => _activeSelf = value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        /// <summary>
        /// Called on a copy made by Instantiate, to give it its own runtime state.
        /// </summary>
        internal virtual void OnCloned()
        {
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool _awoken;
        internal bool _started;
        internal List<Coroutine> _coroutines = new List<Coroutine>();

        internal override void OnCloned()
        {
            _awoken = false;
            _started = false;
            _coroutines = new List<Coroutine>();
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return StartCoroutine(routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo method = Engine.FindMethod(GetType(), methodName);
            return StartCoroutine((IEnumerator)method.Invoke(this, null), methodName);
        }

        public void StopCoroutine(string methodName)
        {
            foreach (var coroutine in _coroutines.Where(c => c.MethodName == methodName).ToList())
                Stop(coroutine);
        }

        public void StopAllCoroutines()
        {
            foreach (var coroutine in _coroutines.ToList())
                Stop(coroutine);
        }

        private Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            var coroutine = new Coroutine(routine, methodName);
            _coroutines.Add(coroutine);
            // The first step runs at once; the rest runs in later frames.
            if (!coroutine.Step())
                Stop(coroutine);
            return coroutine;
        }

        private void Stop(Coroutine coroutine)
        {
            coroutine.Done = true;
            _coroutines.Remove(coroutine);
        }

        internal void StepCoroutines()
        {
            foreach (var coroutine in _coroutines.ToList())
            {
                if (!coroutine.Done && coroutine.IsReady() && !coroutine.Step())
                    Stop(coroutine);
            }
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        private readonly IEnumerator _routine;
        private object _wait;
        private float _resumeTime;
        private int _frame;

        internal readonly string MethodName;
        internal bool Done;

        internal Coroutine(IEnumerator routine, string methodName)
        {
            _routine = routine;
            MethodName = methodName;
        }

        /// <summary>
        /// Null waits for the next frame, WaitForSeconds for the stand-in clock.
        /// </summary>
        internal bool IsReady()
        {
            if (_frame == Time.frameCount)
                return false;
            // Any yielded value other than WaitForSeconds, a yielded Coroutine included, resumes
            // on the next frame, whereas Unity waits for a yielded coroutine to finish before
            // resuming.
            return !(_wait is WaitForSeconds) || Time.time >= _resumeTime;
        }

        /// <summary>
        /// Runs to the next yield; false once the routine has ended.
        /// </summary>
        internal bool Step()
        {
            if (!_routine.MoveNext())
                return false;
            _wait = _routine.Current;
            _frame = Time.frameCount;
            if (_wait is WaitForSeconds)
                _resumeTime = Time.time + ((WaitForSeconds)_wait).Seconds;
            return true;
        }
    }

    public class Transform : Component
    {
        internal Transform _parent;
        internal List<Transform> _children = new List<Transform>();

        internal override void OnCloned()
        {
            _children = new List<Transform>();
        }

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent
        {
            get { return _parent; }
        }

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }

        public Quaternion rotation
        {
            // The parent is ignored, so world and local rotation are always equal here, whereas
            // Unity folds the parents' rotations into the world rotation.
            get { return localRotation; }
            set { localRotation = value; }
        }

        public int childCount
        {
            get { return _children.Count; }
        }

        public Transform GetChild(int index)
        {
            return _children[index];
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 worldPosition = position;
            Engine.ChangeHierarchy(gameObject, () =>
            {
                if (_parent != null)
                    _parent._children.Remove(this);
                _parent = parent;
                if (parent != null)
                    parent._children.Add(this);
            });
            // Only the world position is restored, whereas Unity also keeps the world rotation and
            // scale when worldPositionStays is true.
            if (worldPositionStays)
                position = worldPosition;
        }
    }

    /// <summary>
    /// Every game object here carries a RectTransform, so UI and scene objects share one kind.
    /// </summary>
    public sealed class RectTransform : Transform
    {
        public Vector2 anchorMin { get; set; }
        public Vector2 anchorMax { get; set; }
        public Vector2 pivot { get; set; }
        /// <summary>
        /// Kept apart from localPosition, so setting either one leaves the other unchanged, unlike
        /// Unity, where both describe the same position relative to the parent and anchors.
        /// </summary>
        public Vector2 anchoredPosition { get; set; }
        public Vector2 sizeDelta { get; set; }

        public Vector3 anchoredPosition3D
        {
            get { return new Vector3(anchoredPosition.x, anchoredPosition.y, localPosition.z); }
            set
            {
                anchoredPosition = new Vector2(value.x, value.y);
                localPosition = new Vector3(localPosition.x, localPosition.y, value.z);
            }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
