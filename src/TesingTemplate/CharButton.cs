using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TesingTemplate
{
	/// <summary>
	/// A letter tile of the Letters mode; a space shows an empty slot.
	/// </summary>
	public class CharButton : MonoBehaviour, IPointerClickHandler
	{
		[NonSerialized]
		public Action<CharButton> OnSelect;

		private char _text = ' ';

		public char text
		{
			get { return _text; }
			set
			{
				_text = value;
				GetComponentInChildren<Text>().text = value.ToString();
			}
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			if (OnSelect != null)
			{
				OnSelect(this);
			}
		}
	}
}
