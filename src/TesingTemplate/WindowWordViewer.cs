/*
 * Fills a word detail view. Each assigned field gets the localized quest, name or description, or
 * the word's sprite. Unassigned fields are skipped, so the prefab can show any subset.
 */
using GameFramework.UI;
using UnityEngine;
using UnityEngine.UI;

namespace TesingTemplate
{
	public class WindowWordViewer : WindowBase
	{
		[SerializeField]
		private Text _description;
		[SerializeField]
		private Text _quest;
		[SerializeField]
		private Text _name;

		[SerializeField]
		private Image _image;

		public void Set(Word word)
		{
			if (_quest != null)
			{
				_quest.text = Localization.Get(word.Quest);
			}

			if (_name != null)
			{
				_name.text = Localization.Get(word.Name);
			}

			if (_description != null)
			{
				_description.text = Localization.Get(word.Description);
			}

			if (_image != null)
			{
				_image.sprite = word.Sprite;
			}
		}
	}
}
