using UnityEngine;

namespace GameFramework.Common
{
    /// <summary>
    /// Runs coroutines for plain classes, from an object kept across scenes.
    /// </summary>
    public class HandleCoroutine : MonoBehaviour
    {
        public static HandleCoroutine CreateGlobal(string name)
        {
            var go = new GameObject(name);
            DontDestroyOnLoad(go);
            return go.AddComponent<HandleCoroutine>();
        }
    }
}
