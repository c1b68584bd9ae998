/*
 * Abstract base for a quiz play mode that a screen drives. It shows or hides a serialized root
 * object and exposes inspector flags for whether the quest title and image appear. Subclasses
 * supply how answers are set up, how success and failure are shown, and how many answers there
 * are.
 */
using System;
using UnityEngine;

namespace TesingTemplate
{
	[Serializable]
	public abstract class GameMode
	{
		public enum Type
		{
			OneWord,
			GroupWords
		}

		[SerializeField]
		protected GameObject root;
		[SerializeField]
		private bool QuestTitle;
		[SerializeField]
		private WordTitleConfig[] QuestTitleForComplexity;
		[SerializeField]
		private bool QuestImage;
		[SerializeField]
		private Type _type = Type.OneWord;

		public Type type
		{
			get
			{
				return _type;
			}
		}

		public virtual void Activate()
		{
			root.SetActive(true);
		}

		public virtual void Deactivate()
		{
			root.SetActive(false);
		}

		public bool RequestLife { get; set; }

		/// <summary>
		/// Read on every access, so the value always comes from the subclass override.
		/// </summary>
		public int AnswerCount { get { return GetAnswerCount(); } }
		public bool Image { get { return QuestImage; } }
		public bool Title { get { return QuestTitle; } }
		public WordTitleConfig[] TitleForComplexity { get { return QuestTitleForComplexity; } }

		public abstract void OnFailed(string value);
		public abstract void OnSuccess(string value);
		public abstract void SetAnswers(Word[] values);
		public abstract void ResetButtons();
		protected abstract int GetAnswerCount();
	}
}
