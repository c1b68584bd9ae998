using UnityEngine;

namespace GameFramework.Interfaces
{
	/// <summary>
	/// Clips are addressed by name. Only the string overloads return a cooldown; the AudioClip
	/// overload takes a volume and returns nothing.
	/// </summary>
	public interface IGameSound
	{
		AudioClip Get(string clip);

		/// <summary>
		/// Play audio clip
		/// </summary>
		/// <param name="clip">Play audio clip by name</param>
		/// <returns>Returns audio clip cooldown</returns>
		float Play(string clip);

		/// <summary>
		/// Play audio clip
		/// </summary>
		/// <param name="clip">Play audio clip by name</param>
		/// <returns>Returns audio clip cooldown</returns>
		float Play(string clip, float delay);

		/// <summary>
		/// Play audio clip
		/// </summary>
		/// <param name="clip">Audio clip</param>
		void Play(AudioClip clip, float vol);
	}
}
