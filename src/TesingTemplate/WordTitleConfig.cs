/*
 * Per-complexity overrides for showing the quest title, with a lookup. NeedShowTitle returns the
 * result of the first entry whose complexity matches: OverrideShow gives true, OverrideHide gives
 * false, and None gives the default. A null array or no match also gives the default. For example,
 * entries {1, OverrideHide} then {1, OverrideShow} give false for complexity 1.
 */
using System;

namespace TesingTemplate
{
	[Serializable]
	public class WordTitleConfig
	{
		public enum Type
		{
			None,
			OverrideShow,
			OverrideHide
		}
		public int complexity;
		public Type type;
	}
	public static class WordTitleConfigExtention
	{
		public static bool NeedShowTitle(this WordTitleConfig[] items, int complexity, bool defaultValue = true)
		{
			if (items == null)
			{
				return defaultValue;
			}

			for (int i = 0; i < items.Length; i++)
			{
				if (items[i].complexity == complexity)
				{
					switch (items[i].type)
					{
						case WordTitleConfig.Type.None:
							return defaultValue;
						case WordTitleConfig.Type.OverrideShow:
							return true;
						case WordTitleConfig.Type.OverrideHide:
							return false;
					}
				}
			}
			return defaultValue;
		}
	}
}
