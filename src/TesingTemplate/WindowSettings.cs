/*
 * Maps the sound and music toggles to the mute options, inverted so that on means not muted. The
 * toggles are synced from the options on each show. The language action opens the language screen
 * and hides this window.
 */
using GameFramework;
using GameFramework.UI;
using UnityEngine;
using UnityEngine.UI;

namespace TesingTemplate
{
	public class WindowSettings : WindowBase
	{
		[SerializeField]
		private Toggle _soundToggle;
		[SerializeField]
		private Toggle _musicToggle;

		protected override void OnShow()
		{
			base.OnShow();

			_soundToggle.isOn = !Game.Options.SoundMute;
			_musicToggle.isOn = !Game.Options.MusicMute;
		}

		public void OpenLanguage()
		{
			Game.UI.Show<ScreenLanguage>();
			Hide();
		}

		public void SetSound(bool value)
		{
			Game.Options.SoundMute = !value;
		}

		public void SetMusic(bool value)
		{
			Game.Options.MusicMute = !value;
		}
	}
}
