using System;
using System.Collections.Generic;
using System.Reflection;

namespace GameFramework
{
    /// <summary>
    /// Delivers an event to every object registered as IGameEventListener&lt;T&gt; for its type.
    /// Listeners may be added or removed while an event is being sent.
    /// </summary>
    public class GameEvents : IGlobal
    {
        private readonly Dictionary<Type, List<object>> _listeners = new Dictionary<Type, List<object>>();

        /// <summary>
        /// Registers obj once for every event type it listens to, so a repeated call adds nothing.
        /// </summary>
        public void AddListener(object obj)
        {
            foreach (var type in EventTypes(obj))
            {
                if (!_listeners.TryGetValue(type, out var list))
                {
                    list = new List<object>();
                    _listeners.Add(type, list);
                }

                if (!list.Contains(obj))
                {
                    list.Add(obj);
                }
            }
        }

        public void RemoveListener(object obj)
        {
            foreach (var type in EventTypes(obj))
            {
                if (_listeners.TryGetValue(type, out var list))
                {
                    list.Remove(obj);
                }
            }
        }

        public void Send<T>(T arg)
        {
            foreach (var listener in Snapshot(typeof(T)))
            {
                ((IGameEventListener<T>)listener).OnGameEvent(arg);
            }
        }

        public void Send(IGameEvent @event, Type type)
        {
            var method = typeof(IGameEventListener<>).MakeGenericType(type).GetMethod("OnGameEvent");
            var args = new object[] { @event };

            foreach (var listener in Snapshot(type))
            {
                method.Invoke(listener, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
        }

        /// <summary>
        /// Number of listeners registered for the type of obj.
        /// </summary>
        public int CalculateListeners(object obj)
        {
            return _listeners.TryGetValue(obj.GetType(), out var list) ? list.Count : 0;
        }

        private object[] Snapshot(Type type)
        {
            return _listeners.TryGetValue(type, out var list) ? list.ToArray() : Array.Empty<object>();
        }

        private static IEnumerable<Type> EventTypes(object obj)
        {
            foreach (var i in obj.GetType().GetInterfaces())
            {
                if (i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IGameEventListener<>))
                {
                    yield return i.GetGenericArguments()[0];
                }
            }
        }
    }
}
