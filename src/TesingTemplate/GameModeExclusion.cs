/*
 * Quiz mode that shows each answer word as a picture button, with its title shown according to
 * session complexity. The buttons fade in one after another. On success every button is reset and
 * the matching one is marked and then faded out and deactivated. On failure the matching button is
 * marked.
 */
using UnityEngine;

using System;

namespace TesingTemplate
{
	[Serializable]
	public class GameModeExclusion : GameMode
	{
		[UnityEngine.SerializeField]
		protected AnswerButtton[] buttons;

		[SerializeField]
		private WordTitleConfig[] ButtonTitleForComplexity;

		public override void ResetButtons()
		{
			for (var n = 0; n < buttons.Length; ++n)
			{
				LeanTween.cancel(buttons[n].gameObject, true);
				buttons[n].ResetButton(false);
			}
		}
		protected override int GetAnswerCount()
		{
			return buttons.Length;
		}

		public override void SetAnswers(Word[] words)
		{
			GameSession gameSession = GameFramework.Game.Get<GameSession>();
			// Decides from the session's Complexity, using ButtonTitleForComplexity, whether
			// button titles are shown.
			bool needTitle = ButtonTitleForComplexity.NeedShowTitle(gameSession.Complexity, true);
			
			// Loops over words, so there must be at least as many buttons as words; extra buttons
			// are left as they were.
			for (int i = 0; i < words.Length; i++)
			{
				LeanTween.cancel(buttons[i].gameObject, false);
				buttons[i].ResetButton(false);
				buttons[i].SetActive(true);
				buttons[i].text = words[i].Name;
				buttons[i].textShown = needTitle;
				buttons[i].sprite = Resources.Load<Sprite>("Images/" + words[i].Image);
				buttons[i].canvas.alpha = 0;
				// Staggered fade-in: button i starts after 0.1 × i seconds, so the third button
				// waits 0.2 s.
				LeanTween.alphaCanvas(buttons[i].canvas, 1, 0.25f).setDelay(0.1f * i);
			}
		}

		public override void OnSuccess(string value)
		{
			for (var n = 0; n < buttons.Length; n++)
			{
				buttons[n].ResetButton(true);

				if (buttons[n].text == value)
				{
					var btn = buttons[n];
					LeanTween.alphaCanvas(btn.canvas, 0, 0.25f).setDelay(0.15f).setOnComplete(() =>
					{
						btn.SetActive(false);
					});

					buttons[n].SuccessButton();
				}
			}
		}

		public override void OnFailed(string value)
		{
			for (var n = 0; n < buttons.Length; n++)
			{
				if (buttons[n].text == value)
					buttons[n].FailedButton();
			}
		}
	}
}
