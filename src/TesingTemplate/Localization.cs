using System.Collections.Generic;
using GameFramework;
using UnityEngine;

namespace TesingTemplate
{
	/// <summary>
	/// Texts by key from Resources/Localization/&lt;language&gt;.txt (lines key=value). A missing key
	/// gives the key.
	/// </summary>
	public static class Localization
	{
		private const string PrefsKey = "language";

		private static readonly Dictionary<string, Dictionary<string, string>> tables = new Dictionary<string, Dictionary<string, string>>();

		/// <summary>
		/// Kept in PlayerPrefs; until one is chosen, the first language of the config.
		/// </summary>
		public static string language
		{
			get
			{
				var value = PlayerPrefs.GetString(PrefsKey, "");
				return value != "" ? value : DefaultLanguage();
			}
			set
			{
				PlayerPrefs.SetString(PrefsKey, value);
				PlayerPrefs.Save();
			}
		}

		public static string Get(string key)
		{
			string value;
			if (Table(language).TryGetValue(key, out value))
			{
				return value;
			}
			return key;
		}

		private static string DefaultLanguage()
		{
			return Game.Get<GameConfig>().Languages[0].Key;
		}

		private static Dictionary<string, string> Table(string lng)
		{
			Dictionary<string, string> table;
			if (tables.TryGetValue(lng, out table))
			{
				return table;
			}

			table = new Dictionary<string, string>();
			foreach (var line in Resources.Load<TextAsset>("Localization/" + lng).text.Split('\n'))
			{
				var i = line.IndexOf('=');
				if (i > 0)
				{
					table[line.Substring(0, i)] = line.Substring(i + 1).TrimEnd('\r');
				}
			}
			tables[lng] = table;
			return table;
		}
	}
}
