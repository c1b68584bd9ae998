using GameFramework.Interfaces;
using UnityEngine;

namespace GameFramework.Core.Dummies
{
    /// <summary>
    /// Fills the sound slot until a real module is set; plays nothing.
    /// </summary>
    public class DummyGameModuleSound : IGameSound
    {
        public AudioClip Get(string clip)
        {
            return null;
        }

        public float Play(string clip)
        {
            return 0;
        }

        public float Play(string clip, float delay)
        {
            return 0;
        }

        public void Play(AudioClip clip, float vol)
        {
        }
    }
}
