using System;
using GameFramework;

namespace TesingTemplate
{
	/// <summary>
	/// The game's config asset: words, round params, links, other apps and languages.
	/// </summary>
	public class GameConfig : DataCore
	{
		[Serializable]
		public class GameParams
		{
			/// <summary>
			/// Seconds of a timed round.
			/// </summary>
			public float Time;
			public int MaxLetters;
			/// <summary>
			/// Right answers needed to win a round.
			/// </summary>
			public int AnswerCount;
		}

		[Serializable]
		public class GameLinks
		{
			public string PrivacyPolicy;
			public string Market;
		}

		[Serializable]
		public class Language
		{
			/// <summary>
			/// Name of the localization file.
			/// </summary>
			public string Key;
			public string Name;
		}

		public Word[] Words;
		public GameParams Params;
		public GameLinks Links;
		public DataMoreApp[] MoreApps;
		/// <summary>
		/// The first one is the default.
		/// </summary>
		public Language[] Languages;
	}
}
