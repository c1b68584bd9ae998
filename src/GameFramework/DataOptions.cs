using System;

namespace GameFramework
{
    /// <summary>
    /// Player options kept across launches.
    /// </summary>
    [Serializable]
    public class DataOptions : DataSession
    {
        public bool SoundMute;
        public bool MusicMute;
    }
}
