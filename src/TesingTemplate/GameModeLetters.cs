/*
 * Word-building quiz mode. The localized answer is laid out as blank letter slots plus fixed
 * punctuation cells on one or two centred lines. A keyboard of AnswerButtonCount keys offers the
 * word's letters mixed with random alphabet letters. A tapped key flies to the first blank slot,
 * fills it and is relabelled from a queue. When no slot is blank, the assembled text is sent as
 * EventAnswerSelect. The listen flag blocks input while tweens run and after an answer is sent. In
 * Lite mode wrong letters bounce back and slots cannot be cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GameFramework.UI;
using UnityEngine;
using Random = UnityEngine.Random;

namespace TesingTemplate
{
	[Serializable]
	public class GameModeLetters : GameMode
	{
		#region - Pool -

		[SerializeField]
		protected GameObjectPool poolWord;

		[SerializeField]
		protected GameObjectPool poolSymbols;

		[SerializeField]
		protected GameObjectPool poolAnswers;

		#endregion

		[SerializeField]
		private float LetterSpacing;

		[SerializeField]
		private float LineSpacing;

		[SerializeField]
		private int AnswerButtonCount;

		/// <summary>
		/// wordButtons holds the letter slots, index-aligned with letters; wordSymbols holds every
		/// cell in display order, punctuation included, for building the answer string.
		/// </summary>
		private List<CharButton> wordButtons = new List<CharButton>();
		private List<CharButton> answerButtons = new List<CharButton>();
		private List<CharButton> wordSymbols = new List<CharButton>();
		private List<char> letters = new List<char>();

		private int index;
		/// <summary>
		/// Next unread position in answerChars; keyboard labels are drawn from here.
		/// </summary>
		private int answerIndex;
		private List<char> answerChars = new List<char>(18);
		private char[] alphabet;

		/// <summary>
		/// Input gate: false while a key is in flight, during the keyboard fade-in, and after a
		/// full answer is sent.
		/// </summary>
		private bool listen;

		private CharButton selectedButton;

		/// <summary>
		/// Задание букв по порядку
		/// </summary>
		public bool Lite { get; set; }

		private Vector3 selectedPosition;

		public override void ResetButtons()
		{

		}

		protected override int GetAnswerCount()
		{
			return 1;
		}

		public override void SetAnswers(Word[] words)
		{
			// Only the first word is used, matching GetAnswerCount returning 1.
			string value = Localization.Get(words[0].Name).ToUpper();
			Debug.Log(value);
			var list = new List<string>(value.Split(new[] { ' ', '-' }, StringSplitOptions.RemoveEmptyEntries));

			var charsAll = value.ToCharArray();

			// Очищаем список пустых элементов
			for (int i = list.Count - 1; i >= 0; i--)
			{
				if (string.IsNullOrEmpty(list[i]) || list[i] == " ")
				{
					list.RemoveAt(i);
				}
			}
			

			value = Localization.Get("ALPHABET").ToUpper();
			alphabet = value.ToCharArray();

			poolWord.ReleaseAll();
			poolSymbols.ReleaseAll();
			poolAnswers.ReleaseAll();

			wordButtons.Clear();
			answerButtons.Clear();
			wordSymbols.Clear();
			letters.Clear();
			answerChars.Clear();

			index = 0;
			answerIndex = 0;
			// Отделяем слова в разные слова, когда у каждого сторока ровнее
			bool needCreateNewLine = charsAll.Length > 14 && list.Count >= 2;
			int charLineCount = 0;
			if (needCreateNewLine)
			{
				// charLineCount first counts the parts kept on line one: 2 parts give 1, and 4 or
				// 5 give 3. With 3 parts it gives the parts before the longest one, at least one,
				// with ties kept on the earlier part. Any other count leaves 0, which puts every
				// cell on line two. For parts of 3, 3 and 9 letters the result is 2.
				switch (list.Count)
				{
					case 2:
						charLineCount = 1;
						break;
					case 3:
						var longWord = list[0];
						charLineCount = 1;
						for (int i = 1; i < list.Count; i++)
						{
							if (longWord.Length < list[i].Length)
							{
								longWord = list[i];
								charLineCount = i;
							}
						}
						break;
					case 4:
					case 5:
						charLineCount = 3;
						break;
				}

				
				int countNewLine = 0;
				// Turns the part count into a character offset, counting one separator after each
				// part: 3 + 1 + 3 + 1 = 8, so the first two parts and their separators stay on
				// line one.
				for (int i = 0; i < charLineCount; i++)
				{
					countNewLine += list[i].Length + 1;
				}

				charLineCount = countNewLine;
			}
			

			var lineOne = new List<RectTransform>();
			float widhOne = 0;
			var lineTwo = new List<RectTransform>();
			float widhTwo = 0;
			var pos = Vector2.zero;
			for (int i = 0; i < charsAll.Length; i++)
			{
				CharButton charbtn;

				if (IsSymbols(charsAll[i]))
				{
					charbtn = poolSymbols.Get<CharButton>();
					charbtn.text = charsAll[i];
				}
				else
				{
					charbtn = poolWord.Get<CharButton>();
                    // Letter slots start blank; the target letter goes into letters at the same
                    // index as its slot.
                    charbtn.text = ' ';
					charbtn.OnSelect = (cb) => OnClearChar(cb);

					letters.Add(charsAll[i]);
					wordButtons.Add(charbtn);
				}

				if (needCreateNewLine && i >= charLineCount)
				{
					RectTransform rect = charbtn.transform as RectTransform;
					lineTwo.Add(rect);
					widhTwo += rect.rect.width + LetterSpacing;
				}
				else
				{
					RectTransform rect = charbtn.transform as RectTransform;
					lineOne.Add(rect);
					widhOne += rect.rect.width + LetterSpacing;
				}
				wordSymbols.Add(charbtn);
			}

			// A single line sits halfway between the two line positions, 0 and -LineSpacing; each
			// line is centred by starting at minus half its width.
			if (lineTwo.Count == 0)
				pos.y = -LineSpacing / 2f;

			pos.x = -widhOne / 2f;
			foreach (var panel in lineOne)
			{
				panel.anchoredPosition = pos;
				pos.x += panel.rect.width + LetterSpacing;
			}

			pos.x = -widhTwo / 2f;
			pos.y = -LineSpacing;
			foreach (var panel in lineTwo)
			{
				panel.anchoredPosition = pos;
				pos.x += panel.rect.width + LetterSpacing;
			}
			

			// Keyboard queue: the first AnswerButtonCount / 2 letters (or all of them if fewer)
			// are padded with random letters to AnswerButtonCount, shuffled, and followed by the
			// remaining letters unshuffled. With 12 keys and 8 letters: 6 letters plus 6 random
			// are shuffled, then letters 7 and 8 wait for replacements.
			if (letters.Count > AnswerButtonCount / 2)
			{
				answerChars.AddRange(letters.GetRange(0, AnswerButtonCount / 2));
			}
			else
			{
				answerChars.AddRange(letters);
			}

			var count = answerChars.Count;
			for (int i = count; i < AnswerButtonCount; i++)
			{
				answerChars.Add(alphabet.GetRandom());
			}
			answerChars.Shuffle();

			if (letters.Count > AnswerButtonCount / 2)
			{
				answerChars.AddRange(letters.GetRange(AnswerButtonCount / 2, letters.Count - AnswerButtonCount / 2));
			}

			ReplaceAnswerButton();
		}

		/// <summary>
		/// These characters get fixed cells instead of slots, but still appear in the sent answer.
		/// </summary>
		bool IsSymbols(char c)
		{
			return c == '-' || c == '\'' || c == '.' || c == ' ';
		}

		public override void OnFailed(string value)
		{
			// Reopens input so the player can change letters after a wrong answer.
			listen = true;
		}

		public override void OnSuccess(string value)
		{
			for (int i = 0; i < answerButtons.Count; i++)
			{
				var canvas = answerButtons[i].GetComponent<CanvasGroup>();
				// Random.Range(0, 4) yields 0 to 3, so each key waits 0, 0.03, 0.06 or 0.09 s
				// before fading out.
				LeanTween.alphaCanvas(canvas, 0, 0.2f).setDelay(Random.Range(0, 4) * 0.03f);
			}
		}

		/// <summary>
		/// Hint: blanks every wrongly filled slot and makes sure the keyboard offers the letter for
		/// the first blank. It then passes the first key showing that letter to OnSelectChar, which
		/// ignores it unless listen is true.
		/// </summary>
		public void ShowNextLetter()
		{
			for (int i = 0; i < wordButtons.Count; ++i)
            {
                if (wordButtons[i].text != letters[i] && wordButtons[i].text != ' ')
                {
                    wordButtons[i].text = ' ';
                }
			}
			FixWordIndex();
			ResetKeyboard(letters[index]);
			
			for (int i = 0; i < answerButtons.Count; ++i)
			{
				if (answerButtons[i].text == letters[index])
				{
					OnSelectChar(answerButtons[i]);
					break;
				}
			}
		}

		/// <summary>
		/// Leaves the keyboard alone if a key already shows need. Otherwise it rebuilds the queue
		/// as SetAnswers does, but starting from the first occurrence of need in the word, and
		/// relabels every key from the start of that queue.
		/// </summary>
		private void ResetKeyboard(char need)
		{
			for (int i = 0; i < answerButtons.Count; i++)
			{
				if (answerButtons[i].text == need)
				{
					return;
				}
			}

			// need always comes from letters, so this stops at or before the current slot.
			int freestep = 0;
			for (; freestep < letters.Count; freestep++)
			{
				if (letters[freestep] == need)
					break;
			}

			var freechars = letters.GetRange(freestep, letters.Count - freestep);
			answerIndex = 0;
			answerChars.Clear();
			if (freechars.Count > AnswerButtonCount / 2)
			{
				answerChars.AddRange(freechars.GetRange(0, AnswerButtonCount / 2));
			}
			else
			{
				answerChars.AddRange(freechars);
			}

			var count = answerChars.Count;
			for (int i = count; i < AnswerButtonCount; i++)
			{
				answerChars.Add(alphabet.GetRandom());
			}
			answerChars.Shuffle();

			if (freechars.Count > AnswerButtonCount / 2)
			{
				answerChars.AddRange(freechars.GetRange(AnswerButtonCount / 2, freechars.Count - AnswerButtonCount / 2));
			}

			for (int i = 0; i < answerButtons.Count; ++i)
			{
				answerButtons[i].text = answerChars[answerIndex];
				++answerIndex;
			}
		}

		void ReplaceAnswerButton()
		{
			// LeanTween.cancelAll stops every running tween, not only this mode's.
			LeanTween.cancelAll();

			listen = false;

			poolAnswers.ReleaseAll();
			answerButtons.Clear();

			for (int i = 0; i < AnswerButtonCount; i++)
			{
				var button = poolAnswers.Get<CharButton>();
				answerButtons.Add(button);
				button.text = answerChars[answerIndex];
				button.OnSelect = (cb) => OnSelectChar(cb);

				answerIndex++;

				var canvas = button.GetComponent<CanvasGroup>();
				canvas.alpha = 0;
				LeanTween.alphaCanvas(canvas, 1, 0.2f).setDelay(i * 0.03f);
			}

			// Input stays closed for 0.75 s while the keys fade in.
			LeanTween.delayedCall(0.75f, () =>
			{
				listen = true;
			});
		}

		void OnSelectChar(CharButton cb)
		{
			// Ignored while input is locked or when every slot is already filled.
			if (!listen || !wordButtons.Exists(b => b.text == ' '))
				return;

			listen = false;
			selectedButton = cb;
			selectedPosition = cb.transform.localPosition;

            FixWordIndex();

			// The key flies to the slot's first child; CompleteMove then decides whether the
			// letter is accepted.
			LeanTween.move(cb.gameObject, wordButtons[index].transform.GetChild(0), 0.15f).setOnComplete(CompleteMove);
		}

		void OnClearChar(CharButton cb)
		{
			// Clearing a slot is allowed only outside Lite mode; afterwards the keyboard is
			// checked for the letter the new first blank needs.
			if (!listen || Lite)
				return;

			cb.text = ' ';

			FixWordIndex();
			ResetKeyboard(letters[index]);
		}

		void CompleteMove()
		{
			// In Lite mode a wrong letter flies back and input reopens; otherwise the key fades
			// out before the letter is committed.
			if (Lite && selectedButton.text != letters[index])
			{
				LeanTween.moveLocal(selectedButton.gameObject, selectedPosition, 0.15f).setOnComplete(CompleteComback);
				return;
			}

			var canvas = selectedButton.gameObject.GetComponent<CanvasGroup>();
			LeanTween.alphaCanvas(canvas, 0, 0.1f).setOnComplete(CompleteSuccess);
		}

		void CompleteSuccess()
		{
			listen = true;
			selectedButton.transform.localPosition = selectedPosition;

			var canvas = selectedButton.gameObject.GetComponent<CanvasGroup>();
			canvas.alpha = 0;
			LeanTween.alphaCanvas(canvas, 1, 0.1f);

			// The key's letter goes into the current slot; the key is then relabelled from the
			// queue, or with a random letter once the queue is used up.
			wordButtons[index].text = selectedButton.text;
			++index;

			if (answerIndex < answerChars.Count)
			{
				selectedButton.text = answerChars[answerIndex];
				answerIndex++;
			}
			else
				selectedButton.text = alphabet.GetRandom();

			// With no blank left, input stays locked and the text of every cell is sent as the
			// answer; OnFailed unlocks it.
			if (!wordButtons.Exists(b => b.text == ' '))
			{
				listen = false;

				var sb = new StringBuilder();
				for (int i = 0; i < wordSymbols.Count; i++)
					sb.Append(wordSymbols[i].text);

				GameFramework.Game.Events.Send<EventAnswerSelect>(new EventAnswerSelect() { answer = sb.ToString() });
			}
		}

        /// <summary>
        /// Sets index to the first blank slot, and leaves it unchanged when none is blank.
        /// </summary>
        private void FixWordIndex()
        {
            for (int i = 0; i < wordButtons.Count; ++i)
            {
                if (wordButtons[i].text == ' ')
                {
                    index = i;
                    break;
                }
            }
        }

		void CompleteComback()
		{
			listen = true;
		}
	}
}
