using GameFramework;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TesingTemplate
{
	/// <summary>
	/// A word of the table; a tap opens it in WindowWordViewer.
	/// </summary>
	public class TableItem : MonoBehaviour, IPointerClickHandler
	{
		[SerializeField]
		private Text _name;
		[SerializeField]
		private Image _image;

		private Word _word;

		public Word word
		{
			get { return _word; }
			set
			{
				_word = value;
				_name.text = Localization.Get(value.Name);
				_image.sprite = value.Sprite;
			}
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			Game.UI.Show<WindowWordViewer>().Set(_word);
		}
	}
}
