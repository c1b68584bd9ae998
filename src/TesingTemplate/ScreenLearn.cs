/*
 * Stores the chosen complexity in the session before opening the flashcard screen, or opens the
 * word table.
 */
using GameFramework;
using UnityEngine;

namespace TesingTemplate
{
	public class ScreenLearn : ScreenCustomBase
	{
		public void StartComplexity(int c)
		{
			var session = Game.Get<GameSession>();
			session.Complexity = c;
			Game.UI.Show<ScreenTickets>();
		}

		public void OpenTable()
		{
			Game.UI.Show<ScreenTable>();
		}
	}
}
