// The UnityEngine stand-in's own entry points (not a Unity type): the frame driver, the scene and asset loading for the host and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Runs one frame per Step in a fixed order: WaitForFixedUpdate coroutines, Start, Update,
    /// plain and WaitForSeconds coroutines, LateUpdate, tweens, triggers, WaitForEndOfFrame
    /// coroutines, then queued destroys; unlike Unity there is no separate fixed-time loop and no
    /// rendering.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> _roots = new List<GameObject>();
        // Every awoken MonoBehaviour in the scene, in wake order; destroyed ones are dropped at the end of a frame.
        private static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly List<Object> _destroyQueue = new List<Object>();
        internal static readonly List<BoxCollider2D> _colliders = new List<BoxCollider2D>();
        private static readonly Dictionary<string, Object> _assets = new Dictionary<string, Object>();
        private static int _tick;
        private static string _dataRoot;

        [ThreadStatic] internal static GameObject _constructingFor;

        /// <summary>Folder that "Assets/..." paths are relative to.</summary>
        public static string dataRoot
        {
            get
            {
                if (_dataRoot == null)
                {
                    _dataRoot = _FindDataRoot(Directory.GetCurrentDirectory()) ?? _FindDataRoot(AppContext.BaseDirectory)
                        ?? Directory.GetCurrentDirectory();
                }
                return _dataRoot;
            }
        }

        public static bool debugBuild { get; set; }

        /// <summary>Exceptions caught from messages, coroutines and callbacks since the last Reset.</summary>
        public static int exceptionCount { get; private set; }

        public static IEnumerable<GameObject> roots
        {
            get { return _roots.ToArray(); }
        }

        private static string _FindDataRoot(string start)
        {
            for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
            {
                if (Directory.Exists(Path.Combine(dir.FullName, "Assets", "data")))
                {
                    return dir.FullName;
                }
            }
            return null;
        }

        /// <summary>Empties the scene (no messages), coroutines, tweens, asset cache and input; time starts at 0.</summary>
        public static void Reset()
        {
            foreach (GameObject root in _roots.ToArray())
            {
                _MarkDestroyed(root);
            }
            _roots.Clear();
            _behaviours.Clear();
            _coroutines.Clear();
            _destroyQueue.Clear();
            _colliders.Clear();
            _assets.Clear();
            Physics2D._Reset();
            DG.Tweening.DOTween._Reset();
            Input._Reset();
            Time.time = 0;
            Time.deltaTime = 0;
            Time.frameCount = 0;
            exceptionCount = 0;
        }

        /// <summary>One frame of dt simulated seconds.</summary>
        public static void Step(float dt)
        {
            Time.frameCount++;
            Time.deltaTime = dt;
            Time.time += dt;
            int frame = Time.frameCount;

            // WaitForFixedUpdate resumes once per frame here, while in Unity it resumes after each
            // physics step, which can run zero or several times in one frame.
            _RunCoroutines(Coroutine.Wait.FixedUpdate, frame);

            // Only Start, Update and LateUpdate are sent each frame; no FixedUpdate message is
            // called, unlike in Unity.
            int count = _behaviours.Count;
            for (int i = 0; i < count; i++)
            {
                MonoBehaviour mb = _behaviours[i];
                if (!mb._started && mb._live && !mb._destroyed)
                {
                    mb._started = true;
                    _Call(mb._messages.start, mb);
                }
            }
            count = _behaviours.Count;
            for (int i = 0; i < count; i++)
            {
                MonoBehaviour mb = _behaviours[i];
                if (mb._started && mb._live && mb._messages.update != null && !mb._destroyed)
                {
                    _Call(mb._messages.update, mb);
                }
            }

            _RunCoroutines(Coroutine.Wait.NextFrame, frame);

            count = _behaviours.Count;
            for (int i = 0; i < count; i++)
            {
                MonoBehaviour mb = _behaviours[i];
                if (mb._started && mb._live && mb._messages.lateUpdate != null && !mb._destroyed)
                {
                    _Call(mb._messages.lateUpdate, mb);
                }
            }

            DG.Tweening.DOTween._Update(dt);
            // Trigger callbacks come once per frame after LateUpdate and tweens, while Unity runs
            // them in its physics step, after FixedUpdate and before Update.
            Physics2D._CheckTriggers();
            _RunCoroutines(Coroutine.Wait.EndOfFrame, frame);
            _EndOfFrame();
        }

        /// <summary>Presses the pointer: Input's button 0 is held and active EventTriggers get PointerDown.</summary>
        public static void PointerDown()
        {
            Input._held = true;
            _InvokeTriggers(EventSystems.EventTriggerType.PointerDown);
        }

        /// <summary>Releases the pointer: Input's button 0 is up and active EventTriggers get PointerUp.</summary>
        public static void PointerUp()
        {
            Input._held = false;
            _InvokeTriggers(EventSystems.EventTriggerType.PointerUp);
        }

        /// <summary>
        /// Every active and enabled EventTrigger in the scene receives the event with no hit test,
        /// while Unity's EventSystem sends pointer events only to the object under the pointer.
        /// </summary>
        private static void _InvokeTriggers(EventSystems.EventTriggerType type)
        {
            var found = new List<EventSystems.EventTrigger>();
            foreach (GameObject root in _roots.ToArray())
            {
                found.AddRange(root.GetComponentsInChildren<EventSystems.EventTrigger>());
            }
            var data = new EventSystems.BaseEventData();
            foreach (EventSystems.EventTrigger trigger in found)
            {
                if (trigger.isActiveAndEnabled)
                {
                    trigger._Invoke(type, data);
                }
            }
        }

        /// <summary>
        /// A cached asset, not in the scene: .prefab -> GameObject template, .asset -> ScriptableObject,
        /// images -> Sprite, sounds -> AudioClip. A missing prefab or asset file logs an error and gives null.
        /// </summary>
        public static Object LoadAsset(string path)
        {
            Object asset;
            if (_assets.TryGetValue(path, out asset))
            {
                return asset;
            }
            asset = AssetLoader.Load(path);
            if (asset != null)
            {
                _assets[path] = asset;
            }
            return asset;
        }

        internal static void _Exception(Exception e)
        {
            exceptionCount++;
            Debug.LogException(e);
        }

        internal static void _Call(Action<MonoBehaviour> message, MonoBehaviour mb)
        {
            if (message == null)
            {
                return;
            }
            try
            {
                message(mb);
            }
            catch (Exception e)
            {
                _Exception(e);
            }
        }

        /// <summary>Runs a game callback (button, tween, list row...), logging and counting what it throws.</summary>
        internal static void _Invoke(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                _Exception(e);
            }
        }

        // ---- components and messages

        internal static Component _CreateComponent(Type type, GameObject go)
        {
            GameObject previous = _constructingFor;
            _constructingFor = go;
            Component c;
            try
            {
                c = (Component)Activator.CreateInstance(type, true);
            }
            finally
            {
                _constructingFor = previous;
            }
            c._gameObject = go;
            go._components.Add(c);
            if (c is MonoBehaviour mb)
            {
                mb._messages = Messages.For(type);
            }
            else if (c is BoxCollider2D box)
            {
                _colliders.Add(box);
            }
            return c;
        }

        /// <summary>Awake (once) and OnEnable for a behaviour whose object is active in the scene.</summary>
        internal static void _Wake(MonoBehaviour mb)
        {
            if (mb._destroyed)
            {
                return;
            }
            if (!mb._awoken)
            {
                mb._awoken = true;
                _behaviours.Add(mb);
                _Call(mb._messages.awake, mb);
            }
            if (mb._enabled && !mb._live && !mb._destroyed && mb._gameObject.activeInHierarchy)
            {
                mb._live = true;
                _Call(mb._messages.onEnable, mb);
            }
        }

        /// <summary>The object just became active in the scene: wake it and its active children.</summary>
        internal static void _Activate(GameObject go)
        {
            if (!go._activeSelf || go._destroyed)
            {
                return;
            }
            foreach (Component c in go._components.ToArray())
            {
                if (c is MonoBehaviour mb && go.activeInHierarchy)
                {
                    _Wake(mb);
                }
            }
            foreach (Transform child in go._transform._children.ToArray())
            {
                if (child._parent == go._transform)
                {
                    _Activate(child._gameObject);
                }
            }
        }

        /// <summary>The object just became inactive: OnDisable for its live behaviours and those below; their coroutines stop.</summary>
        internal static void _Deactivate(GameObject go)
        {
            if (go._destroyed)
            {
                return;
            }
            foreach (Component c in go._components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    _StopCoroutines(mb);
                    if (mb._live)
                    {
                        mb._live = false;
                        _Call(mb._messages.onDisable, mb);
                    }
                }
            }
            foreach (Transform child in go._transform._children.ToArray())
            {
                if (child._parent == go._transform && child._gameObject._activeSelf)
                {
                    _Deactivate(child._gameObject);
                }
            }
        }

        internal static void _EnabledChanged(MonoBehaviour mb)
        {
            if (mb._destroyed || mb._gameObject == null || !mb._gameObject._inScene || !mb._awoken)
            {
                return;
            }
            if (mb._enabled)
            {
                if (!mb._live && mb._gameObject.activeInHierarchy)
                {
                    mb._live = true;
                    _Call(mb._messages.onEnable, mb);
                }
            }
            else if (mb._live)
            {
                mb._live = false;
                _Call(mb._messages.onDisable, mb);
            }
        }

        // ---- destroy

        internal static void _QueueDestroy(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj._destroyed || obj._destroyQueued)
            {
                return;
            }
            obj._destroyQueued = true;
            _destroyQueue.Add(obj);
        }

        internal static void _DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj._destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                if (go._inScene && go.activeInHierarchy)
                {
                    _Deactivate(go);
                }
                _SendOnDestroy(go);
                Transform t = go._transform;
                if (t._parent != null)
                {
                    t._parent._children.Remove(t);
                }
                else
                {
                    _roots.Remove(go);
                }
                _MarkDestroyed(go);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    _StopCoroutines(mb);
                    if (mb._live)
                    {
                        mb._live = false;
                        _Call(mb._messages.onDisable, mb);
                    }
                    if (mb._awoken)
                    {
                        _Call(mb._messages.onDestroy, mb);
                    }
                }
                c._gameObject._components.Remove(c);
                c._destroyed = true;
            }
            else
            {
                obj._destroyed = true;
            }
        }

        private static void _SendOnDestroy(GameObject go)
        {
            foreach (Component c in go._components.ToArray())
            {
                if (c is MonoBehaviour mb && mb._awoken && !mb._destroyed)
                {
                    _StopCoroutines(mb);
                    _Call(mb._messages.onDestroy, mb);
                }
            }
            foreach (Transform child in go._transform._children.ToArray())
            {
                _SendOnDestroy(child._gameObject);
            }
        }

        private static void _MarkDestroyed(GameObject go)
        {
            go._destroyed = true;
            foreach (Component c in go._components)
            {
                c._destroyed = true;
                if (c is MonoBehaviour mb)
                {
                    mb._live = false;
                }
            }
            foreach (Transform child in go._transform._children)
            {
                _MarkDestroyed(child._gameObject);
            }
        }

        private static void _EndOfFrame()
        {
            for (int i = 0; i < _destroyQueue.Count; i++)
            {
                _DestroyNow(_destroyQueue[i]);
            }
            _destroyQueue.Clear();
            _behaviours.RemoveAll(mb => mb._destroyed);
            _coroutines.RemoveAll(co => co._done);
            _colliders.RemoveAll(box => box._destroyed);
        }

        // ---- coroutines

        internal static Coroutine _StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { _owner = owner, _routine = routine };
            _coroutines.Add(co);
            _Advance(co);
            return co;
        }

        internal static void _StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in _coroutines)
            {
                if (co._owner == (object)owner && !co._done)
                {
                    co._done = true;
                }
            }
        }

        private static void _RunCoroutines(Coroutine.Wait phase, int frame)
        {
            int tick = ++_tick;
            int count = _coroutines.Count;
            for (int i = 0; i < count; i++)
            {
                Coroutine co = _coroutines[i];
                if (co._done || co._tick >= tick)
                {
                    continue;
                }
                bool resume;
                switch (co._wait)
                {
                    case Coroutine.Wait.NextFrame:
                        resume = phase == Coroutine.Wait.NextFrame && co._frame < frame;
                        break;
                    case Coroutine.Wait.Seconds:
                        resume = phase == Coroutine.Wait.NextFrame && co._frame < frame && Time.time >= co._resumeAt - 1e-4f;
                        break;
                    case Coroutine.Wait.FixedUpdate:
                        resume = phase == Coroutine.Wait.FixedUpdate && co._frame < frame;
                        break;
                    default:
                        resume = phase == Coroutine.Wait.EndOfFrame;
                        break;
                }
                if (resume)
                {
                    _Advance(co);
                }
            }
        }

        private static void _Advance(Coroutine co)
        {
            bool moved;
            try
            {
                moved = co._routine.MoveNext();
            }
            catch (Exception e)
            {
                co._done = true;
                _Exception(e);
                return;
            }
            // Finished, or stopped from inside the step (its object was deactivated or destroyed).
            if (!moved || co._done)
            {
                co._done = true;
                return;
            }
            object current = co._routine.Current;
            co._frame = Time.frameCount;
            co._tick = _tick;
            if (current is WaitForSeconds seconds)
            {
                co._wait = Coroutine.Wait.Seconds;
                co._resumeAt = Time.time + seconds._seconds;
            }
            else if (current is WaitForEndOfFrame)
            {
                co._wait = Coroutine.Wait.EndOfFrame;
            }
            else if (current is WaitForFixedUpdate)
            {
                co._wait = Coroutine.Wait.FixedUpdate;
            }
            else
            {
                // Any other yielded value, a Coroutine included, resumes on the next frame, while
                // Unity waits for a yielded Coroutine to finish.
                co._wait = Coroutine.Wait.NextFrame;
            }
        }
    }
}
