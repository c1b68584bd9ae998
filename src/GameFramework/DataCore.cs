using UnityEngine;

namespace GameFramework
{
    /// <summary>
    /// Base of the config assets; the core registers a runtime copy of each.
    /// </summary>
    public abstract class DataCore : ScriptableObject, IGlobal
    {
    }
}
