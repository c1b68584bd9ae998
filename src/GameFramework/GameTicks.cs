using System.Collections.Generic;
using UnityEngine;

namespace GameFramework
{
    /// <summary>
    /// Calls each tick phase on the objects that implement it. The seconds tick follows game
    /// time, once per second of it.
    /// </summary>
    public class GameTicks : IGlobal
    {
        private readonly List<ITick> _ticks = new List<ITick>();
        private readonly List<IEndTick> _endTicks = new List<IEndTick>();
        private readonly List<IFixedTick> _fixedTicks = new List<IFixedTick>();
        private readonly List<ILateTick> _lateTicks = new List<ILateTick>();
        private readonly List<ISecondsTick> _secondsTicks = new List<ISecondsTick>();

        /// <summary>
        /// Double, so that summing the frame steps of a second reaches 1 without float drift.
        /// </summary>
        private double _seconds;

        /// <summary>
        /// Adds obj to each phase it implements, once, so a repeated call adds nothing.
        /// </summary>
        public void Add(object obj)
        {
            Add(_ticks, obj as ITick);
            Add(_endTicks, obj as IEndTick);
            Add(_fixedTicks, obj as IFixedTick);
            Add(_lateTicks, obj as ILateTick);
            Add(_secondsTicks, obj as ISecondsTick);
        }

        public void Remove(object obj)
        {
            _ticks.Remove(obj as ITick);
            _endTicks.Remove(obj as IEndTick);
            _fixedTicks.Remove(obj as IFixedTick);
            _lateTicks.Remove(obj as ILateTick);
            _secondsTicks.Remove(obj as ISecondsTick);
        }

        public void OnTick()
        {
            foreach (var e in _ticks.ToArray())
            {
                e.OnTick();
            }

            _seconds += Time.deltaTime;
            while (_seconds >= 1)
            {
                _seconds -= 1;
                foreach (var e in _secondsTicks.ToArray())
                {
                    e.OnSecondsTick();
                }
            }
        }

        public void OnEndTick()
        {
            foreach (var e in _endTicks.ToArray())
            {
                e.OnEndTick();
            }
        }

        public void OnFixedTick()
        {
            foreach (var e in _fixedTicks.ToArray())
            {
                e.OnFixedTick();
            }
        }

        public void OnLateTick()
        {
            foreach (var e in _lateTicks.ToArray())
            {
                e.OnLateTick();
            }
        }

        private static void Add<T>(List<T> list, T item) where T : class
        {
            if (item != null && !list.Contains(item))
            {
                list.Add(item);
            }
        }
    }
}
