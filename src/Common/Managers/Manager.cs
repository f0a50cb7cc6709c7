using System;
using System.Collections.Generic;
using UnityEngine;

namespace Common.Managers
{
    /// <summary>
    /// Base of every manager: registers itself at Awake and is fetched with Get. Each manager's
    /// Init runs once, after the managers named by GetDependencies, either when it is first
    /// fetched or at the first manager Start, whichever comes first.
    /// </summary>
    public abstract class Manager : MonoBehaviour
    {
        private static readonly Dictionary<Type, Manager> _managers = new Dictionary<Type, Manager>();
        private static readonly List<Action> _afterInit = new List<Action>();
        private static int _initDepth = 0;

        private bool _initialized = false;
        private bool _initializing = false;

        /// <summary>
        /// The registered manager of type T, initialized; null when there is none.
        /// </summary>
        public static T Get<T>() where T : Manager
        {
            Manager manager = Find(typeof(T));
            if (manager != null)
            {
                Initialize(manager);
            }
            return manager as T;
        }

        public static bool Contains<T>() where T : Manager
        {
            return Find(typeof(T)) != null;
        }

        /// <summary>
        /// Managers that must be initialized before this one.
        /// </summary>
        public virtual Type[] GetDependencies()
        {
            return new Type[0];
        }

        public virtual void Init()
        {
        }

        /// <summary>
        /// Runs the action once no manager is in the middle of its Init, so it may use any
        /// manager's fields set there.
        /// </summary>
        protected static void AfterInit(Action action)
        {
            _afterInit.Add(action);
            if (_initDepth == 0)
            {
                RunAfterInit();
            }
        }

        protected virtual void Awake()
        {
            _managers[GetType()] = this;
        }

        /// <summary>
        /// Every manager of the scene has woken by now, so all of them are initialized here.
        /// </summary>
        private void Start()
        {
            foreach (Manager manager in new List<Manager>(_managers.Values))
            {
                if (manager != null)
                {
                    Initialize(manager);
                }
            }
        }

        private void OnDestroy()
        {
            Manager registered;
            if (_managers.TryGetValue(GetType(), out registered) && ReferenceEquals(registered, this))
            {
                _managers.Remove(GetType());
            }
        }

        private static Manager Find(Type type)
        {
            Manager manager;
            if (!_managers.TryGetValue(type, out manager))
            {
                return null;
            }
            // A destroyed manager compares equal to null and is dropped from the registry.
            if (manager == null)
            {
                _managers.Remove(type);
                return null;
            }
            return manager;
        }

        private static void Initialize(Manager manager)
        {
            if (manager._initialized || manager._initializing)
            {
                return;
            }

            manager._initializing = true;
            _initDepth++;
            try
            {
                foreach (Type dependency in manager.GetDependencies())
                {
                    Manager other = Find(dependency);
                    if (other != null)
                    {
                        Initialize(other);
                    }
                }
                manager.Init();
                manager._initialized = true;
            }
            finally
            {
                manager._initializing = false;
                _initDepth--;
            }

            if (_initDepth == 0)
            {
                RunAfterInit();
            }
        }

        private static void RunAfterInit()
        {
            while (_afterInit.Count > 0)
            {
                Action action = _afterInit[0];
                _afterInit.RemoveAt(0);
                action();
            }
        }
    }
}
