/*
 * Quiz mode that covers an inner Submode's answer area with block buttons. Each question starts
 * with _openedCount blocks removed at random; the next clicks remove blocks for free, and later
 * ones only after a successful rewarded ad, until _minClosed remain. Answers, success, failure and
 * reset are passed on to Submode, which Activate and Deactivate use directly, so it must be
 * assigned first.
 */
using GameFramework;
using GameFramework.Ads;
using Sources;
using System;
using UnityEngine;

namespace TesingTemplate
{
	[Serializable]
	public class GameModeBlocks : GameMode
	{
		[UnityEngine.SerializeField, GameFramework.Attributes.FoldoutGroup("GUI")]
		private BlockButton[] buttons;

		[UnityEngine.SerializeField, GameFramework.Attributes.FoldoutGroup("Config")]
		private int _openedCount;
		[UnityEngine.SerializeField, GameFramework.Attributes.FoldoutGroup("Config")]
		private int _freeCount;
		[UnityEngine.SerializeField, GameFramework.Attributes.FoldoutGroup("Config")]
		private int _minClosed;

		/// <summary>
		/// Number of blocks still covering; SetAnswers sets it to buttons.Length minus
		/// _openedCount.
		/// </summary>
		private int count;
		public GameMode Submode { get; set; }
		public override void Activate()
		{
			base.Activate();
			Submode.Activate();

			for (var n = 0; n < buttons.Length; ++n)
			{
				// Removing before adding keeps one subscription per button when Activate runs more
				// than once.
				buttons[n].OnClick -= OnClick;
				buttons[n].OnClick += OnClick;
			}
		}
		public override void Deactivate()
		{
			base.Deactivate();
			Submode.Deactivate();
		}

		private void OnClick(BlockButton sender)
		{
			// Free phase. With 9 buttons, 2 opened, 3 free and _minClosed 2, count starts at 7, so
			// clicks at 7, 6 and 5 are free. Reaching 4 switches every button to its ad look.
			if (count > buttons.Length - _openedCount - _freeCount)
			{
				count--;
				sender.Hide();
				if (count <= buttons.Length - _openedCount - _freeCount)
					for (var n = 0; n < buttons.Length; n++)
						buttons[n].SetAds();

				if (count <= _minClosed)
					for (var n = 0; n < buttons.Length; n++)
						buttons[n].SetBlock();

				return;
			}

			// Past the free clicks, each removal needs a successful rewarded ad. The next two
			// bring 4 to 2, which blocks all buttons, and no ad is offered at 2.
			if (count > _minClosed)
				Game.Ads.ShowRewarded((s, v) =>
				{
					if (!s)
						return;

					count--;
					sender.Hide();
					if (count <= _minClosed)
						for (var n = 0; n < buttons.Length; n++)
							buttons[n].SetBlock();
				});
		}

		public override void OnFailed(string value)
		{
			Submode.OnFailed(value);
		}
		public override void OnSuccess(string value)
		{
			Submode.OnSuccess(value);
		}
		public override void SetAnswers(Word[] values)
		{
			// button
			for (var n = 0; n < buttons.Length; n++)
			{
				LeanTween.cancel(buttons[n].gameObject, true);
				buttons[n].ResetButton();
			}

			Submode.SetAnswers(values);

			count = buttons.Length - _openedCount;

			var open = _openedCount;
			// Keeps picking random buttons until _openedCount buttons that were active have been
			// hidden; picks that are already hidden are skipped.
			while (open > 0)
			{
				var button = buttons.GetRandom();
				if (button.GetActive())
				{
					open--;
					button.Hide();
				}
			}
		}
		public override void ResetButtons()
		{
			Submode.ResetButtons();
		}
		protected override int GetAnswerCount()
		{
			return 1;
		}
	}
}
