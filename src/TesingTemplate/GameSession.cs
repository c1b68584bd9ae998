using System;
using System.Collections.Generic;
using GameFramework;

namespace TesingTemplate
{
	/// <summary>
	/// Saved player data: the chosen complexity and mode, the round state and the guessed words.
	/// </summary>
	[Serializable]
	public class GameSession : DataSession
	{
		public struct Progress
		{
			public int current;
			public int count;
		}

		public int Complexity;
		public ModeType Mode;
		public bool CanContinue;
		public bool Continue;
		public int Life;
		public int Error;
		/// <summary>
		/// Keys of the words guessed at least once.
		/// </summary>
		public List<string> WordsPassedList = new List<string>();

		/// <summary>
		/// Passed and total words per complexity; index 0 counts all words.
		/// </summary>
		public Progress[] WordsPassed
		{
			get
			{
				var words = Game.Get<GameConfig>().Words;
				var max = 0;
				foreach (var w in words)
				{
					max = Math.Max(max, w.Complexity);
				}

				var result = new Progress[max + 1];
				foreach (var w in words)
				{
					var passed = WordsPassedList.Contains(w.Key) ? 1 : 0;
					result[0].count++;
					result[0].current += passed;
					result[w.Complexity].count++;
					result[w.Complexity].current += passed;
				}
				return result;
			}
		}
	}
}
