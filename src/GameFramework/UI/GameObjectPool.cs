using System;
using System.Collections.Generic;
using GameFramework.Common;
using UnityEngine;

namespace GameFramework.UI
{
    /// <summary>
    /// Copies of one prefab under one parent, taken from Pool and all given back at once.
    /// </summary>
    [Serializable]
    public class GameObjectPool
    {
        [SerializeField]
        private GameObject Prefab;
        [SerializeField]
        private Transform Parent;

        private readonly List<GameObject> _spawned = new List<GameObject>();

        public T Get<T>()
        {
            var obj = Pool.Spawn(Prefab, Parent);
            _spawned.Add(obj);

            return obj.GetComponent<T>();
        }

        public void ReleaseAll()
        {
            foreach (var e in _spawned)
            {
                Pool.Unspawn(e);
            }

            _spawned.Clear();
        }
    }
}
