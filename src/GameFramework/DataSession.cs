using System;

namespace GameFramework
{
    /// <summary>
    /// Base of the session data the core saves to and loads from PlayerPrefs.
    /// </summary>
    [Serializable]
    public abstract class DataSession : IGlobal
    {
        /// <summary>
        /// The PlayerPrefs key the core saves and loads the session under.
        /// </summary>
        public virtual string GetName()
        {
            return GetType().Name;
        }
    }
}
