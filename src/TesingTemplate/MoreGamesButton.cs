using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TesingTemplate
{
	/// <summary>
	/// Another app of the maker; a tap opens its store page.
	/// </summary>
	public class MoreGamesButton : MonoBehaviour, IPointerClickHandler
	{
		[SerializeField]
		private Text _name;
		[SerializeField]
		private Image _image;

		private DataMoreApp _app;

		public void Set(DataMoreApp app)
		{
			_app = app;
			_name.text = app.name;
			if (!string.IsNullOrEmpty(app.image))
			{
				_image.sprite = Resources.Load<Sprite>("Images/" + app.image);
			}
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			Application.OpenURL("market://details?id=" + _app.bundle);
		}
	}
}
