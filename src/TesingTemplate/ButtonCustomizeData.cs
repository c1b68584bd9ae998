using System;
using UnityEngine;

namespace TesingTemplate
{
	/// <summary>
	/// One look of a CustomButton: a null Background keeps the current sprite.
	/// </summary>
	[Serializable]
	public class ButtonCustomizeData
	{
		public Sprite Background;
		public Color Color = Color.white;
		public Vector3 ContentPosition;
	}
}
