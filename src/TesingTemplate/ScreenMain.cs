/*
 * Main menu that shows passed-word progress per entry and routes to the other screens. Where the
 * next screen reads the session complexity, it is set first, with 0 meaning all complexities. The
 * back action opens the quit window instead of navigating.
 */
using GameFramework;
using GameFramework.Attributes;
using GameFramework.UI;
using UnityEngine;
using UnityEngine.UI;

namespace TesingTemplate
{
	public class ScreenMain : ScreenCustomBase
	{
		[SerializeField, FoldoutGroup("GUI")]
		private Text[] WordsPassed;

		protected override void OnShow()
		{
			base.OnShow();
			var wp = Game.Get<GameSession>().WordsPassed;

			// Fills only as many labels as both arrays have. For example, 3 entries and 5 labels
			// fill the first 3 labels and leave the rest untouched.
			for (int i = 0; i < System.Math.Min(wp.Length, WordsPassed.Length); i++)
			{
				WordsPassed[i].text = wp[i].current + " / " + wp[i].count;
			}
		}

		public void OpenPrivacyPolicy()
		{
			Application.OpenURL(Game.Get<GameConfig>().Links.PrivacyPolicy);
		}

		public void OpenMoreGames()
		{
			Game.UI.Show<ScreenMoreGames>();
		}

		public void OpenSettings()
		{
			Game.UI.Show<WindowSettings>();
		}

		public void OpenRate()
		{
			Application.OpenURL(Game.Get<GameConfig>().Links.Market);
		}

		public void SelectComplexity(int v)
		{
			Game.Get<GameSession>().Complexity = v;
			Game.UI.Show<ScreenMode>();
		}

		/// <summary>
		/// 0 makes the filtering screens include words of every complexity.
		/// </summary>
		public void OpenAllWorld()
		{
			Game.Get<GameSession>().Complexity = 0;
			Game.UI.Show<ScreenMode>();
		}

		public void OpenLearn()
		{
			Game.Get<GameSession>().Complexity = 0;
			Game.UI.Show<ScreenLearn>();
		}

		public override ScreenBase BackScreen()
		{
			Game.UI.Show<WindowQuit>();
			return null;
		}
	}
}
