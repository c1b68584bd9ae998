/*
 * Reuses GameObject instances per prefab instead of creating and destroying them each time. Spawn
 * takes a parked instance from the prefab's list if one is still alive, or instantiates a new one,
 * and records which prefab each live instance came from in _spawnedObjects. Unspawn uses that
 * record to park the instance, inactive, under a shared root transform, and destroys any object it
 * has no record for. A prefab's list is created on its first Spawn, and Unspawn relies on it
 * existing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameFramework.Common
{
    public static class Pool
    {
        /// <summary>
        /// Parked, inactive instances per prefab. The list is taken from index 0, so the instance
        /// parked longest is reused first.
        /// </summary>
        private static readonly Dictionary<GameObject, List<GameObject>> _pooledObjects = new Dictionary<GameObject, List<GameObject>>();
        /// <summary>
        /// Maps each live instance to its prefab. An instance must be here for Unspawn to park it
        /// rather than destroy it.
        /// </summary>
        private static readonly Dictionary<GameObject, GameObject> _spawnedObjects = new Dictionary<GameObject, GameObject>();

        /// <summary>
        /// Created on the first Unspawn, and created again if destroyed, since Unity's null check
        /// is true for destroyed objects.
        /// </summary>
        private static Transform _root;

        public static GameObject Spawn(GameObject prefab, Transform parent, Vector3 position)
        {
            return Spawn(prefab, parent, position, prefab.transform.rotation);
        }

        public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation)
        {
            return Spawn(prefab, null, position, rotation);
        }

        public static GameObject Spawn(GameObject prefab, Transform parent)
        {
            return Spawn(prefab, parent, Vector3.zero, prefab.transform.rotation);
        }

        public static GameObject Spawn(GameObject prefab, Vector3 position)
        {
            return Spawn(prefab, null, position, prefab.transform.rotation);
        }

        public static GameObject Spawn(GameObject prefab)
        {
            return Spawn(prefab, null, Vector3.zero, prefab.transform.rotation);
        }

        /// <summary>
        /// Position and rotation are set as local values, so they are relative to parent, or to the
        /// world when parent is null.
        /// </summary>
        public static GameObject Spawn(GameObject prefab, Transform parent, Vector3 position, Quaternion rotation)
        {
            if (_pooledObjects.TryGetValue(prefab, out List<GameObject> pool))
            {
                GameObject spawnedGo = null;

                if (pool.Count > 0)
                {
                    // Parked entries that were destroyed compare equal to null in Unity and are
                    // dropped here. If none survive, control falls through to Instantiate below.
                    while (spawnedGo == null && pool.Count > 0)
                    {
                        spawnedGo = pool[0];
                        pool.RemoveAt(0);
                    }

                    if (spawnedGo != null)
                    {
                        var t1 = spawnedGo.transform;
                        
                        t1.SetParent(parent);
                        t1.localPosition = position;
                        t1.localRotation = rotation;
                        spawnedGo.SetActive(true);

                        _spawnedObjects.Add(spawnedGo, prefab);

                        return spawnedGo;
                    }
                }

                // A new instance keeps the prefab's own active state. Only reused instances, which
                // were deactivated on Unspawn, need SetActive(true).
                spawnedGo = Object.Instantiate(prefab);
                Transform t = spawnedGo.transform;
                t.SetParent(parent);
                t.localPosition = position;
                t.localRotation = rotation;

                _spawnedObjects.Add(spawnedGo, prefab);

                return spawnedGo;
            }
            else
            {
                GameObject spawnedGo = Object.Instantiate(prefab);
                Transform t1 = spawnedGo.GetComponent<Transform>();
                t1.SetParent(parent);
                t1.localPosition = position;
                t1.localRotation = rotation;

                _spawnedObjects.Add(spawnedGo, prefab);
                // Creating the empty list here lets Unspawn index _pooledObjects[prefab] directly.
                _pooledObjects.Add(prefab, new List<GameObject>());

                return spawnedGo;
            }
        }

        public static void Unspawn(GameObject obj)
        {
            if (_spawnedObjects.TryGetValue(obj, out GameObject prefab))
            {
                Unspawn(obj, prefab);
            }
            else
            {
                Debug.LogWarning("Destroy object: " + obj.name);

                // DestroyImmediate is used in the editor, where deferred Destroy is not allowed
                // outside play mode.
                if (Application.isEditor)
                    Object.DestroyImmediate(obj);
                else
                    Object.Destroy(obj);
            }
        }

        private static void Unspawn(GameObject obj, GameObject prefab)
        {
            _pooledObjects[prefab].Add(obj);
            _spawnedObjects.Remove(obj);
            
            if (_root == null)
                _root = new GameObject("pool_root_gameobject").transform;

            obj.transform.SetParent(_root);
            obj.SetActive(false);
        }
    }
}
