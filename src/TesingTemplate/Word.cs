using System;
using UnityEngine;

namespace TesingTemplate
{
	/// <summary>
	/// A quiz word; Name, Quest and Description are localization keys.
	/// </summary>
	[Serializable]
	public class Word
	{
		public string Key;
		public string Name;
		public string Quest;
		public string Description;
		/// <summary>
		/// File name under Resources/Images.
		/// </summary>
		public string Image;
		public int Complexity;

		public Sprite Sprite
		{
			get { return Resources.Load<Sprite>("Images/" + Image); }
		}
	}
}
