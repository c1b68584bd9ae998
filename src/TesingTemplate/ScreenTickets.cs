/*
 * Flashcard screen that shows a random word's quest, with its name and description replaced by
 * placeholder text, and reveals them on request. Words are filtered by session complexity and
 * drawn from a shuffled copy that refills when empty. NextQuest fades the card out, and ShowQuest
 * fades it back in with a new word. OpenResult swaps the button sets and cross-fades each revealed
 * part.
 */
using GameFramework;
using GameFramework.Attributes;
using GameFramework.Sounds;
using GameFramework.UI;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TesingTemplate
{
	public class ScreenTickets : ScreenCustomBase
	{
		[SerializeField, FoldoutGroup("Settings"), GameSound]
		private string SoundNextQuest;
		/// <summary>
		/// When set, the question shows ImageForQuest, and the word's own sprite appears only on
		/// reveal.
		/// </summary>
		[SerializeField, FoldoutGroup("Settings")]
		private bool ShowImageOnlyResult;
		[SerializeField, FoldoutGroup("Settings")]
		private Sprite ImageForQuest;
		/// <summary>
		/// Placeholder shown in the name and description labels until the reveal.
		/// </summary>
		[SerializeField, FoldoutGroup("Settings")]
		private string TextForQuest;

		[SerializeField, FoldoutGroup("GUI")]
		private CanvasGroup Root;
		[SerializeField, FoldoutGroup("GUI")]
		private Text Quest;
		[SerializeField, FoldoutGroup("GUI")]
		private Text Name;
		private CanvasGroup canvasName;
		[SerializeField, FoldoutGroup("GUI")]
		private Text Description;
		private CanvasGroup canvasDescription;
		[SerializeField, FoldoutGroup("GUI")]
		private Image Image;
		private CanvasGroup canvasImage;
		[SerializeField, FoldoutGroup("GUI")]
		private GameObject QuestButtons;
		[SerializeField, FoldoutGroup("GUI")]
		private GameObject ResultButtons;

		private GameSession data;
		private GameConfig config;
		private Word word;
		private List<Word> words = new List<Word>();
		private List<Word> notused = new List<Word>();

		protected override void OnShow()
		{
			base.OnShow();

			data = Game.Get<GameSession>();
			config = Game.Get<GameConfig>();

			// Fetched unconditionally, so Image must be assigned. The text labels are optional and
			// checked below.
			canvasImage = Image.GetComponent<CanvasGroup>();

			if (Name != null)
			{
				canvasName = Name.GetComponent<CanvasGroup>();
			}

			if (Description != null)
			{
				canvasDescription = Description.GetComponent<CanvasGroup>();
			}

			PrepareWords();
			ShowQuest();
		}

		private void PrepareWords()
		{
			words.Clear();
			notused.Clear();

			foreach (var w in config.Words)
			{
				// Complexity 0 keeps every word.
				if (w.Complexity == data.Complexity || data.Complexity == 0)
				{
					words.Add(w);
				}
			}

			notused.AddRange(words);
			notused.Shuffle();
		}

		public void NextQuest()
		{
			// Fades out over 0.2 s, then ShowQuest fades the card back in with a new word.
			LeanTween.alphaCanvas(Root, 0, 0.2f).setOnComplete(ShowQuest);
		}

		private void ShowQuest()
		{
			Root.alpha = 0;
			LeanTween.alphaCanvas(Root, 1, 0.2f);

			// Refills from the full pool once every word has been drawn.
			if (notused.Count == 0)
			{
				notused.AddRange(words);
				notused.Shuffle();
			}

			word = notused.PickRandom();

			if (ShowImageOnlyResult)
			{
				Image.sprite = ImageForQuest;
			}
			else
			{
				Image.sprite = word.Sprite;
			}

			Image.SetNativeSize();

			if (Quest != null)
			{
				Quest.text = Localization.Get(word.Quest);
			}

			if (Name != null)
			{
				Name.text = TextForQuest;
			}

			if (Description != null)
			{
				Description.text = TextForQuest;
			}

			QuestButtons.SetActive(true);
			ResultButtons.SetActive(false);
			Game.Sound.Play(SoundNextQuest);
		}

		public void OpenResult()
		{
			QuestButtons.SetActive(false);
			ResultButtons.SetActive(true);
			if (ShowImageOnlyResult)
			{
				// With no current sprite the image appears at once; otherwise it fades out before
				// the swap.
				if (Image.sprite == null)
				{
					ShowImage();
				}
				else
				{
					LeanTween.alphaCanvas(canvasImage, 0, 0.2f).setOnComplete(ShowImage);
				}
			}

			if (Name != null)
			{
				// An empty label is revealed at once. A label that has text is faded out first,
				// but only if it has a CanvasGroup; otherwise it is left unchanged.
				if (Name.text == string.Empty)
				{
					ShowName();
				}
				else if (canvasName != null)
				{
					LeanTween.alphaCanvas(canvasName, 0, 0.2f).setOnComplete(ShowName);
				}
			}

			if (Description != null)
			{
				if (Description.text == string.Empty)
				{
					ShowDescription();
				}
				else if (canvasDescription != null)
				{
					LeanTween.alphaCanvas(canvasDescription, 0, 0.2f).setOnComplete(ShowDescription);
				}
			}
		}

		private void ShowImage()
		{
			Image.sprite = word.Sprite;
			Image.SetNativeSize();
			canvasImage.alpha = 0;
			// Fades in after a 0.1 s delay.
			LeanTween.alphaCanvas(canvasImage, 1, 0.2f).setDelay(0.1f);
		}

		private void ShowName()
		{
			if (Name != null)
			{
				Name.text = Localization.Get(word.Name);
				canvasName.alpha = 0;
				LeanTween.alphaCanvas(canvasName, 1, 0.2f);
			}
		}

		private void ShowDescription()
		{
			if (Description != null)
			{
				Description.text = Localization.Get(word.Description);
				canvasDescription.alpha = 0;
				LeanTween.alphaCanvas(canvasDescription, 1, 0.2f);
			}
		}
	}
}
