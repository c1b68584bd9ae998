/*
 * Unity component that acts as a persistent registry and lifecycle host for game services and data
 * objects. Awake makes it the single core, registers built-in services and the configured data
 * assets, runs the subclass Setup and marks the game Initialized. Every added object goes through
 * InitializeObject: session data is loaded from PlayerPrefs, OnInit runs, and tick and event
 * registration plus OnAwake happen at once if the Awakened state is set, otherwise later in
 * Activate. Clear and Activate bracket scene changes. Per-frame Unity callbacks are forwarded to
 * Game.Ticks, and sessions are saved on focus loss and quit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameFramework.Ads;
using GameFramework.Attributes;
using GameFramework.Core.Dummies;
using GameFramework.Events;
using GameFramework.Interfaces;
using GameFramework.Processing;
using UnityEngine;

namespace GameFramework.Core
{
    public abstract class GameCore : MonoBehaviour, IGameCore, IGlobal
    {
        /// <summary>
        /// Each asset here is passed to Add(object), which registers a clone, so runtime changes
        /// affect the copy rather than the asset.
        /// </summary>
        [FoldoutGroup("Setup")]
        public DataCore[] CoreData;

        /// <summary>
        /// Runs after the built-in services and CoreData are registered and before Initialized is
        /// set, so subclasses can already call Add and Get here.
        /// </summary>
        protected abstract void Setup();

        /// <summary>
        /// Kept in registration order; Get and Contains by type return the earliest match.
        /// </summary>
        private readonly List<object> _objects = new List<object>();
        /// <summary>
        /// Only the DataSession objects, which SaveSessions writes out.
        /// </summary>
        private readonly List<DataSession> _sessions = new List<DataSession>();

        #region Update

        private void Awake()
        {
            // A later core, for example one placed in a reloaded scene, destroys itself so only
            // the first one stays.
            if (Game.HasState(GameState.Initialized))
            {
                Destroy(gameObject);
                return;
            }

            if (gameObject.name != "[CORE]")
            {
                gameObject.name = "[CORE]";
            }
            DontDestroyOnLoad(gameObject);

            Game.Core = this;
            // The core implements IGlobal, so Clear never removes its own entry.
            Add(this);

            Game.Ticks = Add<GameTicks>();
            Game.Events = Add<GameEvents>();
            Game.Options = Add<DataOptions>();
            // Ads and Sound are always reset to dummies, while a UI set before this point is kept.
            Game.Ads = new DummyGameModuleAds();
            Game.Sound = new DummyGameModuleSound();

            if (Game.UI == null)
            {
                Game.UI = new DummyGameModuleUI();
            }

            for (var i = 0; i < CoreData.Length; i++)
            {
                Add(CoreData[i]);
            }

            Add<ProcessingLaunches>();
            Add<ProcessingOptions>();

            Setup();
            Game.SetState(GameState.Initialized, true);

            // Ready is not set here; the coroutine sets it once the UI reports ready.
            StartCoroutine(CheckReadyModules());
        }

        private IEnumerator CheckReadyModules()
        {
            // Polls once per frame and stops as soon as Ready is set, whether by this loop or by
            // other code.
            while (!Game.HasState(GameState.Ready))
            {
                var ready = Game.UI.IsReady;
                if (ready)
                {
                    Game.SetState(GameState.Ready, ready);
                }
                yield return null;
            }
        }

        private void Update()
        {
            if (Game.Ticks != null)
            {
                Game.Ticks.OnTick();
                // The end-of-tick pass runs in the same Update, right after every OnTick.
                Game.Ticks.OnEndTick();
            }
        }

        private void FixedUpdate()
        {
            if (Game.Ticks != null)
            {
                Game.Ticks.OnFixedTick();
            }
        }

        private void LateUpdate()
        {
            if (Game.Ticks != null)
            {
                Game.Ticks.OnLateTick();
            }
        }

        #endregion

        #region Callback

        private void OnApplicationFocus(bool hasFocus)
        {
            Game.Events.Send(new EventApplicationFocus { Focus = hasFocus });
            if (!hasFocus)
            {
                // Sessions are saved on focus loss as well as on quit, while a pause only sends
                // its event.
                SaveSessions();
            }
            Debug.Log("Focus: " + hasFocus);
        }

        private void OnApplicationPause(bool pause)
        {
            Game.Events.Send(new EventApplicationPause { Pause = pause });
            Debug.Log("Pause: " + pause);
        }

        private void OnApplicationQuit()
        {
            SaveSessions();
            Debug.Log("OnApplicationQuit");
        }

        #endregion

        #region API

        /// <summary>
        /// Acts as one instance per type: if any registered object is assignable to T, it is
        /// returned and nothing is created, so a second Add&lt;GameTicks&gt; returns the first
        /// instance.
        /// </summary>
        public T Add<T>() where T : new()
        {
            var obj = Get<T>();
            if (obj != null)
            {
                return obj;
            }

            obj = new T();
            InitializeObject(obj);

            return obj;
        }

        /// <summary>
        /// No duplicate check. A ScriptableObject is replaced by an Instantiate copy, so callers
        /// must keep the returned object, not the argument.
        /// </summary>
        public object Add(object obj)
        {
            var clone = obj;

            var so = obj as ScriptableObject;
            if (so)
            {
                clone = Instantiate(so);
            }

            InitializeObject(clone);
            return clone;
        }

        /// <summary>
        /// The saved session is loaded before OnInit, so OnInit sees persisted values. Activation
        /// is deferred to Activate when the Awakened state is clear.
        /// </summary>
        private void InitializeObject(object obj)
        {
            var session = obj as DataSession;
            if (session != null)
            {
                _sessions.Add(session);
                LoadSession(session);
            }

            var i = obj as IInit;
            if (i != null)
            {
                i.OnInit();
            }

            if (Game.HasState(GameState.Awakened))
            {
                ActivateObject(obj);
                AwakeObject(obj);
            }
            _objects.Add(obj);
        }

        /// <summary>
        /// Returns default, which is null for reference types, when nothing matches.
        /// </summary>
        public T Get<T>()
        {
            for (var i = 0; i < _objects.Count; i++)
            {
                if (_objects[i] is T)
                {
                    return (T)_objects[i];
                }
            }

            return default(T);
        }

        public object Get(Type t)
        {
            for (var i = 0; i < _objects.Count; i++)
            {
                if (t.IsInstanceOfType(_objects[i]))
                {
                    return _objects[i];
                }
            }

            return null;
        }

        /// <summary>
        /// After removal a session is no longer saved, and the object stops receiving ticks and
        /// events.
        /// </summary>
        public void Remove(object obj)
        {
            if (obj is ITickable)
            {
                Game.Ticks.Remove(obj);
            }

            if (obj is IGameEventListener)
            {
                Game.Events.RemoveListener(obj);
            }

            if (obj is DataSession)
            {
                _sessions.Remove(obj as DataSession);
            }

            _objects.Remove(obj);
        }

        public bool Contains(object obj)
        {
            for (var i = 0; i < _objects.Count; i++)
            {
                if (obj == _objects[i])
                {
                    return true;
                }
            }

            return false;
        }

        public bool Contains(Type t)
        {
            for (var i = 0; i < _objects.Count; i++)
            {
                if (t.IsInstanceOfType(_objects[i]))
                {
                    return true;
                }
            }

            return false;
        }

        private void ActivateObject(object obj)
        {
            if (obj is ITickable)
            {
                Game.Ticks.Add(obj);
            }

            if (obj is IGameEventListener)
            {
                Game.Events.AddListener(obj);
            }
        }

        private void AwakeObject(object obj)
        {
            var a = obj as IAwake;
            if (a != null)
            {
                a.OnAwake();
            }
        }

        /// <summary>
        /// Вызывается при смене сцены
        /// </summary>
        public void Clear()
        {
            // Both states are cleared so objects added between Clear and Activate only initialize
            // and wait for Activate.
            Game.SetState(GameState.Ready, false);
            Game.SetState(GameState.Awakened, false);

            // Iterating backwards keeps unvisited indices valid as Remove shrinks the list.
            // IGlobal objects are disposed but stay registered.
            for (var i = _objects.Count - 1; i >= 0; i--)
            {
                var disposable = _objects[i] as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }

                if (_objects[i] is IGlobal)
                {
                    continue;
                }

                Remove(_objects[i]);
            }
            // The scene's UI is dropped, and Ready returns only when a new UI reports ready.
            Game.UI = new DummyGameModuleUI();
            StartCoroutine(CheckReadyModules());
        }

        /// <summary>
        /// Вызывается при переходе на новую сцену
        /// </summary>
        public void Activate()
        {
            Game.SetState(GameState.Awakened, true);

            // Every object is registered for ticks and events before any OnAwake runs, so awake
            // logic can rely on the others already listening.
            for (var i = _objects.Count - 1; i >= 0; i--)
            {
                ActivateObject(_objects[i]);
            }

            for (var i = _objects.Count - 1; i >= 0; i--)
            {
                AwakeObject(_objects[i]);
            }
        }

        #endregion

        #region Session

        public void SaveSessions()
        {
            for (var i = 0; i < _sessions.Count; i++)
            {
                SaveSession(_sessions[i]);
            }
            // Flushed once after all keys are written.
            PlayerPrefs.Save();
        }

        public void SaveSession(DataSession data)
        {
            var json = JsonUtility.ToJson(data);
            // The key comes from GetName, so two sessions returning the same name share one
            // PlayerPrefs entry.
            PlayerPrefs.SetString(data.GetName(), json);
        }

        public void LoadSession(DataSession data)
        {
            // With no stored key the text is "{}", and FromJsonOverwrite then leaves the object's
            // current field values unchanged.
            var text = PlayerPrefs.GetString(data.GetName(), "{}");
            JsonUtility.FromJsonOverwrite(text, data);
        }

        #endregion
    }
}
