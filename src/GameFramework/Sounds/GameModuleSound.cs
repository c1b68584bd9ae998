/*
 * Owns a global object that carries two AudioSources: one plays effect clips loaded by name from
 * Resources/Sounds, and the other starts looping the Music clip as soon as the module is built.
 * Effect calls go through GetPlayable, which gives null while the effects source is muted, so a
 * muted call loads nothing and returns 0. ProcessingOptions sets both mutes each tick from the
 * player options.
 */
using System.Collections;
using GameFramework.Common;
using GameFramework.Interfaces;
using UnityEngine;

namespace GameFramework.Sounds
{
    /// <summary>
    /// Plays the clips of Resources/Sounds by name on an effects source, and the looping
    /// Sounds/Music on a music source. Nothing is played while the effects are muted.
    /// </summary>
    public class GameModuleSound : IGameSound, IGlobal
    {
        private readonly HandleCoroutine _handle;
        private readonly AudioSource _sound;
        private readonly AudioSource _music;

        public GameModuleSound()
        {
            _handle = HandleCoroutine.CreateGlobal("Sound");
            _sound = _handle.gameObject.AddComponent<AudioSource>();
            _music = _handle.gameObject.AddComponent<AudioSource>();

            _music.clip = Get("Music");
            _music.loop = true;
            _music.Play();
        }

        public AudioClip Get(string clip)
        {
            return Resources.Load<AudioClip>("Sounds/" + clip);
        }

        public float Play(string clip)
        {
            var audio = GetPlayable(clip);
            if (audio == null) return 0;

            _sound.PlayOneShot(audio, 1);
            return audio.length;
        }

        public float Play(string clip, float delay)
        {
            var audio = GetPlayable(clip);
            if (audio == null) return 0;

            _handle.StartCoroutine(PlayDelayed(audio, delay));
            // The clip's length, not counting the delay; mute is checked again when the delay
            // ends, in Play(AudioClip, float).
            return audio.length;
        }

        public void Play(AudioClip clip, float vol)
        {
            if (_sound.mute) return;

            _sound.PlayOneShot(clip, vol);
        }

        public void SetMute(bool sound, bool music)
        {
            _sound.mute = sound;
            _music.mute = music;
        }

        private AudioClip GetPlayable(string clip)
        {
            // A missing clip also gives null, as Resources.Load returns null for an unknown path.
            return _sound.mute ? null : Get(clip);
        }

        private IEnumerator PlayDelayed(AudioClip clip, float delay)
        {
            yield return new WaitForSeconds(delay);
            Play(clip, 1);
        }
    }
}
