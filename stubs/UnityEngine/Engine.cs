// Stand-in for the Unity engine's player loop (Unity engine, not available here): the world of
// GameObjects, the frame (Engine.Step), script lifetimes, coroutines, invokes and destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Plays the frames. The example and the tests call Step; everything else here is what
    /// Unity's player loop does around the scripts.
    /// </summary>
    public static class Engine
    {
        private const double Epsilon = 1e-6;

        private sealed class Invocation
        {
            public MonoBehaviour target;
            public string methodName;
            public double time;
            public float repeatRate;
            public bool cancelled;
        }

        private static readonly List<GameObject> _objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
        private static readonly List<MonoBehaviour> _startQueue = new List<MonoBehaviour>();
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly List<Invocation> _invokes = new List<Invocation>();
        private static readonly List<Object> _destroyQueue = new List<Object>();

        /// <summary>
        /// Every live GameObject, in the order they were made (prefabs built in code included).
        /// </summary>
        public static IEnumerable<GameObject> AllGameObjects
        {
            get { return _objects.ToArray(); }
        }

        /// <summary>
        /// Plays one frame of dt unscaled seconds: advances the clocks (scaled by Time.timeScale),
        /// then runs pending Starts, FixedUpdate, Update, navigation agents, coroutines, invokes,
        /// animators, tweens, LateUpdate, OnGUI and the destroys of the frame; the one-frame input
        /// flags clear and the scene loads started in an earlier frame complete.
        /// </summary>
        public static void Step(float dt)
        {
            Time.Advance(dt);
            Input.BeginFrame();

            RunPendingStarts();
            // FixedUpdate runs at most once per frame here, whenever the scaled delta is above
            // zero; Unity runs it zero or more times per frame on its fixed timestep.
            if (Time.deltaTime > 0f)
            {
                SendToRunning("FixedUpdate");
            }

            SendToRunning("Update");
            NavMeshAgent.StepAll(Time.deltaTime);
            RunCoroutines();
            RunInvokes();
            Animator.StepAll();
            TickTweens();
            SendToRunning("LateUpdate");
            // OnGUI is sent once per frame here; Unity sends it several times per frame, once per
            // GUI event such as layout and repaint.
            SendToRunning("OnGUI");
            ProcessDestroys();

            Input.EndFrame();
            SceneManager.EndFrame();
        }

        /// <summary>
        /// Tears the world down for a fresh start in the same process: destroys every object
        /// (OnDisable/OnDestroy run), resets the clocks, input, EventSystem.current, tweens,
        /// pending scene loads and CameraShaker.instance. Scene registrations, registered
        /// resources and PlayerPrefs stay.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in _objects.ToArray())
            {
                if (!go.destroyed && go.transform.parent == null)
                {
                    DestroyNow(go);
                }
            }

            _objects.Clear();
            _behaviours.Clear();
            _startQueue.Clear();
            _coroutines.Clear();
            _invokes.Clear();
            _destroyQueue.Clear();
            NavMeshAgent.ResetAll();
            Animator.ResetAll();
            Time.Reset();
            Input.Reset();
            EventSystem.Reset();
            DOTween.Clear();
            SceneManager.Reset();
            CameraShaker.instance = null;
        }

        /// <summary>
        /// Sends the game to the background (true) or back (false): OnApplicationPause(paused)
        /// on every script of an active GameObject.
        /// </summary>
        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour mb in _behaviours.ToArray())
            {
                if (mb.awoken && !mb.destroyed && mb.owner.activeInHierarchy)
                {
                    Messages.Send(mb, "OnApplicationPause", paused);
                }
            }
        }

        /// <summary>
        /// Quits as a player would: OnApplicationQuit on every script of an active GameObject,
        /// then PlayerPrefs.Save().
        /// </summary>
        public static void Quit()
        {
            foreach (MonoBehaviour mb in _behaviours.ToArray())
            {
                if (mb.awoken && !mb.destroyed && mb.owner.activeInHierarchy)
                {
                    Messages.Send(mb, "OnApplicationQuit");
                }
            }

            PlayerPrefs.Save();
        }

        internal static void Register(GameObject go)
        {
            _objects.Add(go);
        }

        internal static void RegisterBehaviour(MonoBehaviour mb)
        {
            _behaviours.Add(mb);
        }

        internal static int RootIndex(Transform t)
        {
            int index = 0;
            foreach (GameObject go in _objects)
            {
                if (go.transform == t)
                {
                    return index;
                }

                if (go.transform.parent == null)
                {
                    index++;
                }
            }

            return -1;
        }

        /// <summary>
        /// The object and its descendants that are active in the hierarchy, parents first.
        /// </summary>
        internal static List<GameObject> ActiveSubtree(GameObject root)
        {
            List<GameObject> list = new List<GameObject>();
            CollectActive(root, list);
            return list;
        }

        private static void CollectActive(GameObject go, List<GameObject> list)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }

            list.Add(go);
            foreach (Transform child in go.transform.children)
            {
                CollectActive(child.gameObject, list);
            }
        }

        private static void CollectAll(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform child in go.transform.children)
            {
                CollectAll(child.gameObject, list);
            }
        }

        /// <summary>
        /// Wakes the components of an object that has just become active, and of its active
        /// descendants: Awake the first time, then OnEnable for enabled ones (Start comes before
        /// their first Update).
        /// </summary>
        internal static void ActivateHierarchy(GameObject root)
        {
            foreach (GameObject go in ActiveSubtree(root))
            {
                foreach (Component c in go.components.ToArray())
                {
                    ActivateComponent(c);
                }
            }
        }

        internal static void ActivateComponent(Component c)
        {
            if (c.destroyed || c.owner == null || !c.owner.activeInHierarchy)
            {
                return;
            }

            if (!c.awoken)
            {
                c.awoken = true;
                if (c is MonoBehaviour awaking)
                {
                    Messages.Send(awaking, "Awake");
                }
                else
                {
                    c.OnEngineAwake();
                }
            }

            if (c.destroyed || !c.owner.activeInHierarchy)
            {
                return;
            }

            if (c is Behaviour b && b.enabled && !c.enableCalled)
            {
                c.enableCalled = true;
                c.OnEngineEnable();
                if (c is MonoBehaviour mb)
                {
                    Messages.Send(mb, "OnEnable");
                    if (!mb.started && !mb.startQueued)
                    {
                        mb.startQueued = true;
                        _startQueue.Add(mb);
                    }
                }
            }
        }

        internal static void DisableComponent(Behaviour b)
        {
            if (!b.enableCalled)
            {
                return;
            }

            b.enableCalled = false;
            if (b is MonoBehaviour mb)
            {
                Messages.Send(mb, "OnDisable");
            }
        }

        /// <summary>
        /// Puts objects that were active to sleep: their coroutines stop and OnDisable runs.
        /// </summary>
        internal static void DeactivateObjects(List<GameObject> objects)
        {
            foreach (GameObject go in objects)
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour mb)
                    {
                        StopCoroutines(mb, null);
                    }

                    if (c is Behaviour b)
                    {
                        DisableComponent(b);
                    }
                }
            }
        }

        private static bool Running(MonoBehaviour mb)
        {
            return mb.started && mb.enabled && !mb.destroyed && !mb.destroyPending
                && !mb.owner.destroyPending && mb.owner.activeInHierarchy;
        }

        private static void SendToRunning(string message)
        {
            foreach (MonoBehaviour mb in _behaviours.ToArray())
            {
                if (Running(mb) && Messages.Has(mb, message))
                {
                    Messages.Send(mb, message);
                }
            }
        }

        private static void TickTweens()
        {
            try
            {
                DOTween.Tick(Time.deltaTime);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        private static void RunPendingStarts()
        {
            while (_startQueue.Count > 0)
            {
                MonoBehaviour[] batch = _startQueue.ToArray();
                _startQueue.Clear();
                foreach (MonoBehaviour mb in batch)
                {
                    mb.startQueued = false;
                    if (mb.started || mb.destroyed || !mb.enabled || !mb.owner.activeInHierarchy)
                    {
                        continue;
                    }

                    mb.started = true;
                    if (Messages.Send(mb, "Start") is IEnumerator routine)
                    {
                        mb.StartCoroutine(routine);
                    }
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(owner, routine);
            _coroutines.Add(coroutine);
            coroutine.Advance();
            return coroutine;
        }

        internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine coroutine in _coroutines)
            {
                if (coroutine.owner == owner && (routine == null || coroutine.routine == routine))
                {
                    coroutine.Stop();
                }
            }
        }

        private static void RunCoroutines()
        {
            foreach (Coroutine coroutine in _coroutines.ToArray())
            {
                if (coroutine.finished)
                {
                    continue;
                }

                if (coroutine.owner.destroyed || !coroutine.owner.owner.activeInHierarchy)
                {
                    coroutine.Stop();
                    continue;
                }

                if (coroutine.Ready())
                {
                    coroutine.Advance();
                }
            }

            _coroutines.RemoveAll(c => c.finished);
        }

        internal static void AddInvoke(MonoBehaviour target, string methodName, float time, float repeatRate)
        {
            _invokes.Add(new Invocation
            {
                target = target,
                methodName = methodName,
                time = Time.scaledTime + time,
                repeatRate = repeatRate
            });
        }

        internal static void CancelInvokes(MonoBehaviour target, string methodName)
        {
            foreach (Invocation invocation in _invokes)
            {
                if (invocation.target == target && (methodName == null || invocation.methodName == methodName))
                {
                    invocation.cancelled = true;
                }
            }
        }

        /// <summary>
        /// Calls the invokes that are due in scaled time; a repeating one catches up if a long
        /// frame covered several of its periods.
        /// </summary>
        private static void RunInvokes()
        {
            foreach (Invocation invocation in _invokes.ToArray())
            {
                int calls = 0;
                while (!invocation.cancelled && Time.scaledTime + Epsilon >= invocation.time)
                {
                    if (invocation.target.destroyed)
                    {
                        invocation.cancelled = true;
                        break;
                    }

                    if (Messages.Find(invocation.target.GetType(), invocation.methodName, 0) == null)
                    {
                        Debug.LogError("Trying to Invoke method: " + invocation.target.GetType().Name + "." + invocation.methodName + " couldn't be called.");
                        invocation.cancelled = true;
                        break;
                    }

                    Messages.Send(invocation.target, invocation.methodName);
                    if (invocation.repeatRate < 0f)
                    {
                        invocation.cancelled = true;
                    }
                    else if (invocation.repeatRate == 0f || ++calls >= 1000)
                    {
                        invocation.time = Time.scaledTime + Epsilon * 2;
                        break;
                    }
                    else
                    {
                        invocation.time += invocation.repeatRate;
                    }
                }
            }

            _invokes.RemoveAll(i => i.cancelled);
        }

        /// <summary>
        /// Queues an object for destruction at the end of the frame.
        /// </summary>
        internal static void Destroy(Object obj)
        {
            if (obj == null || obj.destroyPending)
            {
                return;
            }

            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }

            obj.destroyPending = true;
            _destroyQueue.Add(obj);
        }

        private static void ProcessDestroys()
        {
            for (int round = 0; round < 100 && _destroyQueue.Count > 0; round++)
            {
                Object[] batch = _destroyQueue.ToArray();
                _destroyQueue.Clear();
                foreach (Object obj in batch)
                {
                    DestroyNow(obj);
                }
            }
        }

        /// <summary>
        /// Destroys at once: OnDisable, then OnDestroy for scripts that were woken; the object
        /// then equals null.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }

            if (obj is GameObject go)
            {
                DestroyGameObject(go);
            }
            else if (obj is Component c)
            {
                DestroyComponent(c);
            }
            else
            {
                // Any other object, a ScriptableObject included, is only marked destroyed here;
                // Unity also sends OnDisable and OnDestroy to a ScriptableObject it destroys.
                obj.destroyed = true;
            }
        }

        private static void DestroyGameObject(GameObject go)
        {
            List<GameObject> all = new List<GameObject>();
            CollectAll(go, all);
            if (go.activeInHierarchy)
            {
                DeactivateObjects(ActiveSubtree(go));
            }

            foreach (GameObject g in all)
            {
                foreach (Component c in g.components.ToArray())
                {
                    if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed)
                    {
                        Messages.Send(mb, "OnDestroy");
                    }
                }
            }

            foreach (GameObject g in all)
            {
                foreach (Component c in g.components)
                {
                    if (c is MonoBehaviour mb)
                    {
                        StopCoroutines(mb, null);
                        CancelInvokes(mb, null);
                    }

                    c.destroyed = true;
                }

                g.destroyed = true;
                _objects.Remove(g);
            }

            go.transform.DetachSilently();
            _behaviours.RemoveAll(b => b.destroyed);
        }

        private static void DestroyComponent(Component c)
        {
            if (c is Behaviour b)
            {
                DisableComponent(b);
            }

            if (c is MonoBehaviour mb)
            {
                StopCoroutines(mb, null);
                CancelInvokes(mb, null);
                if (mb.awoken)
                {
                    Messages.Send(mb, "OnDestroy");
                }

                _behaviours.Remove(mb);
            }

            c.destroyed = true;
            if (c.owner != null)
            {
                c.owner.components.Remove(c);
            }
        }
    }
}
