using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Sources
{
	/// <summary>
	/// A block over the Blocks mode picture. Hide fades it out and switches it off at the end;
	/// the ads and locked markers show what the next opening costs.
	/// </summary>
	public class BlockButton : MonoBehaviour, IPointerClickHandler
	{
		[SerializeField]
		private GameObject _ads;
		[SerializeField]
		private GameObject _block;
		[SerializeField]
		private float _hideTime = 0.25f;

		public event Action<BlockButton> OnClick;

		private bool _active = true;

		/// <summary>
		/// False from Hide on, while the fade still runs.
		/// </summary>
		public bool GetActive()
		{
			return _active;
		}

		public void Hide()
		{
			_active = false;
			LeanTween.alphaCanvas(GetComponent<CanvasGroup>(), 0, _hideTime).setOnComplete(() =>
			{
				gameObject.SetActive(false);
			});
		}

		public void SetAds()
		{
			_ads.SetActive(true);
		}

		public void SetBlock()
		{
			_ads.SetActive(false);
			_block.SetActive(true);
		}

		public void ResetButton()
		{
			_active = true;
			gameObject.SetActive(true);
			GetComponent<CanvasGroup>().alpha = 1;
			_ads.SetActive(false);
			_block.SetActive(false);
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			if (_active && OnClick != null)
			{
				OnClick(this);
			}
		}
	}
}
