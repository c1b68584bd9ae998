/*
 * Mode select screen that shows only the object matching the session's complexity. It stores the
 * chosen mode before opening the game screen.
 */
using GameFramework.Attributes;
using GameFramework;
using UnityEngine;

namespace TesingTemplate
{
	public class ScreenMode : ScreenCustomBase
	{
		public GameObject[] ComplexityObjects;

		protected override void OnShow()
		{
			base.OnShow();
			int c = Game.Get<GameSession>().Complexity;
			for (int i = 0; i < ComplexityObjects.Length; i++)
			{
				if (ComplexityObjects[i] != null)
					ComplexityObjects[i].SetActive(false);
			}
			// An index past the end, or a null entry, leaves every object hidden. For example,
			// complexity 0 activates element 0.
			if (ComplexityObjects.Length > c && ComplexityObjects[c] != null)
				ComplexityObjects[c].SetActive(true);
		}

		public void SelectMode(int mode)
		{
			// The UI passes an int that is cast directly, so it must be a valid ModeType value.
			Game.Get<GameSession>().Mode = (ModeType)mode;
			Game.UI.Show<ScreenGame>();
		}

		public void OpenLearn()
		{
			Game.UI.Show<ScreenLearn>();
		}

		public void OpenTable()
		{
			Game.UI.Show<ScreenTable>();
		}

		public void OpenTickets()
		{
			Game.UI.Show<ScreenTickets>();
		}
	}
}
