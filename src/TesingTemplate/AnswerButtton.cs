using GameFramework;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TesingTemplate
{
	/// <summary>
	/// An answer of the Variable and Exclusion modes; a tap while interactable sends its text as
	/// EventAnswerSelect.
	/// </summary>
	public class AnswerButtton : MonoBehaviour, IPointerClickHandler
	{
		[SerializeField]
		private Text _label;
		[SerializeField]
		private Image _image;
		[SerializeField]
		private CanvasGroup _canvas;
		[SerializeField]
		private Color _normalColor = Color.white;
		[SerializeField]
		private Color _successColor = Color.green;
		[SerializeField]
		private Color _failedColor = Color.red;

		public bool interactable { get; set; }

		/// <summary>
		/// Set with a localization key; reads back the localized text shown.
		/// </summary>
		public string text
		{
			get { return _label.text; }
			set { _label.text = Localization.Get(value); }
		}

		public bool textShown
		{
			get { return _label.gameObject.activeSelf; }
			set { _label.gameObject.SetActive(value); }
		}

		public Sprite sprite
		{
			get { return _image.sprite; }
			set { _image.sprite = value; }
		}

		public CanvasGroup canvas
		{
			get { return _canvas; }
		}

		public void ResetButton(bool locked)
		{
			_image.color = _normalColor;
			interactable = !locked;
		}

		public void SetActive(bool value)
		{
			gameObject.SetActive(value);
		}

		public void SuccessButton()
		{
			_image.color = _successColor;
		}

		public void FailedButton()
		{
			_image.color = _failedColor;
			interactable = false;
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			if (!interactable)
			{
				return;
			}
			Game.Events.Send(new EventAnswerSelect { answer = text });
		}
	}
}
