/*
 * Quiz mode that lists answer words as text buttons with a staggered fade-in. On success every
 * button is disabled and faded, and the correct one is marked and fades 0.15 s later. On failure
 * the chosen one is marked.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace TesingTemplate
{
	[Serializable]
	public class GameModeVariable : GameMode
	{
		[UnityEngine.SerializeField]
		protected AnswerButtton[] buttons;

		public override void ResetButtons()
		{

		}

		protected override int GetAnswerCount()
		{
			return buttons.Length;
		}

		public override void SetAnswers(Word[] words)
		{
			// Loops over words, so there must be at least as many buttons as words.
			for (var n = 0; n < words.Length; ++n)
			{
				buttons[n].ResetButton(false);
				buttons[n].text = words[n].Name;
				buttons[n].canvas.alpha = 0;
				LeanTween.alphaCanvas(buttons[n].canvas, 1, 0.25f).setDelay(0.1f * n);
			}
		}

		public override void OnSuccess(string value)
		{
			for (var n = 0; n < buttons.Length; n++)
			{
				buttons[n].interactable = false;

				var lt = LeanTween.alphaCanvas(buttons[n].canvas, 0, 0.25f);
				if (buttons[n].text == value)
				{
					lt.setDelay(0.15f);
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
