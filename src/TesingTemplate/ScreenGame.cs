/*
 * On show, the screen picks a mode object from the session's mode, filters the configured words by
 * complexity and name length, and sets lives and counters before asking the first question. Each
 * EventAnswerSelect compares the chosen text, ignoring case, with the localized name of the
 * current right word. A match counts toward the goal and schedules the next question; a miss costs
 * a life in modes that use lives. The round ends on the win screen when the remaining count
 * reaches zero, and on the game over screen when lives or the timer run out.
 */
using GameFramework;
using GameFramework.Ads;
using GameFramework.Ads.Common;
using GameFramework.Attributes;
using GameFramework.Sounds;
using GameFramework.UI;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace TesingTemplate
{
    public class ScreenGame : ScreenCustomBase, IGameEventListener<EventAnswerSelect>, IGameEventListener<EventAdsFullscreen>
    {
        [SerializeField, FoldoutGroup("Settings"), GameSound]
        private string SoundNextQuest;
        [SerializeField, FoldoutGroup("Settings"), GameSound]
        private string SoundSuccess;
        [SerializeField, FoldoutGroup("Settings"), GameSound]
        private string SoundFail;

        [SerializeField, FoldoutGroup("GUI")]
        private GameObject QuestImage;

        [SerializeField, FoldoutGroup("GUI")]
        private GameObject QuestTitile;
        [SerializeField, FoldoutGroup("GUI")]
        private Text Answers;
        [SerializeField, FoldoutGroup("GUI")]
        private GameObject[] Lives;
        [SerializeField, FoldoutGroup("GUI")]
        private GameObject TimerObject;
        [SerializeField, FoldoutGroup("GUI")]
        private GameObject HelpButton;

        [SerializeField, FoldoutGroupClass("MODES: Variable")]
        private GameModeVariable Variable;
        [SerializeField, FoldoutGroupClass("MODES: Letters")]
        private GameModeLetters Letters;
        [SerializeField, FoldoutGroupClass("MODES: Exclusion")]
        private GameModeExclusion Exclusion;
        [SerializeField, FoldoutGroupClass("MODES: Blocks")]
        private GameModeBlocks Blocks;

        /// <summary>
        /// Shared session state read and written here and by the other screens: mode, complexity,
        /// life, errors, continue flags and passed words.
        /// </summary>
        private GameSession data;
        private GameConfig config;
        /// <summary>
        /// Pool of words allowed for this round; wrong answers are drawn from it.
        /// </summary>
        private List<Word> words = new List<Word>();
        /// <summary>
        /// Shuffled copy of the pool from which right words and groups are taken.
        /// </summary>
        private List<Word> notused = new List<Word>();
        /// <summary>
        /// Correct answers still needed to win. It is set from config only on a fresh start, so a
        /// continued round keeps its progress.
        /// </summary>
        private int answerCount;

        private GameMode mode;
        /// <summary>
        /// Current word whose localized name is the correct answer.
        /// </summary>
        private Word right;
        /// <summary>
        /// For GroupWords modes, the current group. When it is empty, NextQuest draws a new group.
        /// </summary>
        private List<Word> rightGroup = new List<Word>();

        private QuestHelper<Image> questImg;
        private QuestHelper<Text> questText;
        private Text timer;

        /// <summary>
        /// Seconds left in the timed mode. The -1 set in OnShow keeps the countdown in Update idle.
        /// </summary>
        private float time;

        /// <summary>
        /// Time.time before which further answer selections are ignored.
        /// </summary>
        private float answerDelay;
        /// <summary>
        /// True while a fullscreen ad is shown; answers are blocked meanwhile.
        /// </summary>
        private bool adsLocked;

        protected override void OnShow()
        {
            base.OnShow();
            data = Game.Get<GameSession>();
            config = Game.Get<GameConfig>();
            questImg = new QuestHelper<Image>(QuestImage);
            questText = new QuestHelper<Text>(QuestTitile);
            timer = TimerObject.GetComponentInChildren<Text>(true);

            Variable.Deactivate();

            time = -1;
            TimerObject.SetActive(false);
            HelpButton.SetActive(false);
            // Effectively no limit, since PrepareWords only filters by length when the limit is
            // below 99.
            int letters = 9999;

            if (mode != null)
            {
                mode.Deactivate();
            }

            switch (data.Mode)
            {
                case ModeType.Variable:
                    mode = Variable;
                    mode.RequestLife = true;
                    data.CanContinue = true;
                    break;
                case ModeType.VariableTime:
                    mode = Variable;
                    mode.RequestLife = true;
                    data.CanContinue = false;
                    // The timed variant disallows continuing and starts the countdown from config.
                    time = config.Params.Time;
                    TimerObject.SetActive(true);
                    break;
                case ModeType.LettersLite:
                case ModeType.LettersHard:
                    mode = Letters;
                    mode.RequestLife = false;
                    data.CanContinue = true;
                    letters = config.Params.MaxLetters;
                    HelpButton.SetActive(true);
                    Letters.Lite = data.Mode == ModeType.LettersLite;
                    break;
                case ModeType.Exclusion:
                    mode = Exclusion;
                    mode.RequestLife = true;
                    data.CanContinue = true;
                    break;
                case ModeType.Blocks:
                    mode = Blocks;
                    // Blocks delegates letter handling to the Letters object and always uses the
                    // non-lite setting.
                    Blocks.Submode = Letters;
                    mode.RequestLife = false;
                    data.CanContinue = true;
                    letters = config.Params.MaxLetters;
                    HelpButton.SetActive(true);
                    Letters.Lite = false;
                    break;
            }

            // Must run after the mode is chosen, because the letter limit depends on it.
            PrepareWords(letters);

            if (mode.RequestLife)
            {
                // Life modes start with one life per icon in Lives. The others get 0 and never
                // lose lives in OnGameEvent. Lives are refilled even on a continue.
                data.Life = Lives.Length;
            }
            else
            {
                data.Life = 0;
            }

            adsLocked = false;
            mode.Activate();
            // A per-complexity override decides whether the title is shown, with the mode's Title
            // flag as the fallback.
            QuestTitile.SetActive(mode.TitleForComplexity.NeedShowTitle(data.Complexity, mode.Title));
            QuestImage.SetActive(mode.Image);
            UpdateLives();

            // Only a fresh start resets errors, the target count and the current group. After a
            // rewarded continue these are kept.
            if (!data.Continue)
            {
                data.Error = 0;
                answerCount = Game.Get<GameConfig>().Params.AnswerCount;
                rightGroup.Clear();
            }

            // Cleared so that the next show starts fresh unless the flag is set again.
            data.Continue = false;

            NextQuest();
        }

        //=====================================================================
        //              ACTIONS
        //=====================================================================

        public void OnHelpAction()
        {
            // On a successful rewarded ad, the Letters object reveals one more letter.
            Game.Ads.ShowRewarded(OnRewardedComplete);
        }

        private void OnRewardedComplete(bool success, int value)
        {
            if (success)
            {
                Letters.ShowNextLetter();
            }
        }

        //=====================================================================
        //              LOGIC
        //=====================================================================

        private void PrepareWords(int maxletters)
        {
            words.Clear();
            notused.Clear();

            foreach (var w in config.Words)
            {
                // Complexity 0 means every complexity.
                if (w.Complexity == data.Complexity || data.Complexity == 0)
                {
                    // For example, with a limit of 6 a word whose localized name has 7 letters is
                    // dropped.
                    if (maxletters < 99 && Localization.Get(w.Name).Length > maxletters)
                    {
                        continue;
                    }

                    words.Add(w);
                }
            }

            notused.AddRange(words);
            notused.Shuffle();
        }

        /// <summary>
        /// The right word comes from notused. The rest are filled with distinct random words from
        /// the whole pool until there are count answers. For example, count 4 gives the right word
        /// plus 3 others, shuffled so the right word's position varies. The loop advances only on a
        /// new word, so words must hold at least count distinct entries.
        /// </summary>
        private Word[] GetAnswers(int count, out Word right)
        {
            List<Word> result = new List<Word>();
            right = notused.PickRandom();
            result.Add(right);

            for (int i = 1; i < count;)
            {
                var a = words.GetRandom();
                if (result.Contains(a))
                {
                    continue;
                }
                result.Add(a);
                i++;
            }

            result.Shuffle();
            return result.ToArray();
        }

        /// <summary>
        /// Takes the first count words of notused and removes them. When count or fewer remain, the
        /// pool is refilled and reshuffled first. For example, 5 left with count 5 triggers a
        /// refill.
        /// </summary>
        private List<Word> GetAnswersGroup(int count)
        {
            if (notused.Count <= count)
            {
                notused.Clear();
                notused.AddRange(words);
                notused.Shuffle();
            }

            List<Word> result = notused.GetRange(0, count);
            notused.RemoveRange(0, count);
            return result;
        }

        //=====================================================================
        //              ANSWERS
        //=====================================================================

        public void OnGameEvent(EventAnswerSelect arg)
        {
            // Selections within 0.34 s of the previous one, or during an ad, are dropped.
            if (answerDelay > Time.time || adsLocked)
            {
                return;
            }

            answerDelay = Time.time + 0.34f;

            if (arg.answer.ToLower() == Localization.Get(right.Name).ToLower())
            {
                Game.Sound.Play(SoundSuccess);

                if (!data.WordsPassedList.Contains(right.Key))
                {
                    data.WordsPassedList.Add(right.Key);
                }

                // OneWord counts every correct answer. Group modes decrement the count, and
                // request an interstitial, only when rightGroup is empty at this point.
                if (mode.type == GameMode.Type.OneWord || ((mode.type == GameMode.Type.GroupWords) && rightGroup.Count == 0))
                {
                    answerCount--;
                    Game.Ads.ShowInterstitial();
                }

                // Reaching zero goes to the win screen; OnSuccess and the next question are
                // skipped.
                if (answerCount == 0)
                {
                    GameOver(false);
                }
                else
                {
                    mode.OnSuccess(arg.answer);
                    // The next question follows after 0.5 s, with the delay tied to this game
                    // object.
                    LeanTween.delayedCall(gameObject, 0.5f, NextQuest);
                }
            }
            else
            {
                Game.Sound.Play(SoundFail);

                // Errors are counted in every mode and shown on the win screen.
                data.Error++;

                // At zero lives the game ends, and OnFailed is not called.
                if (mode.RequestLife)
                {
                    data.Life--;
                    UpdateLives();

                    if (data.Life <= 0)
                    {
                        GameOver(true);
                        return;
                    }
                }

                mode.OnFailed(arg.answer);
            }
        }

        private void UpdateLives()
        {
            for (int i = 0; i < Lives.Length; i++)
            {
                Lives[i].SetActive(i < data.Life);
            }
        }

        private void NextQuest()
        {
            // Shows progress as answered over total. For example, total 10 with 7 left gives "3 /
            // 10".
            Answers.text = (Game.Get<GameConfig>().Params.AnswerCount - answerCount) + " / " + Game.Get<GameConfig>().Params.AnswerCount;

            // OneWord builds a fresh answer set for every question. Group modes build one only
            // when the group is empty and otherwise reset the buttons, then pick the right word
            // from the group.
            if (mode.type == GameMode.Type.OneWord)
            {
                mode.SetAnswers(GetAnswers(mode.AnswerCount, out right));
            }
            else
            {
                if (rightGroup.Count == 0)
                {
                    rightGroup = GetAnswersGroup(mode.AnswerCount);
                    mode.SetAnswers(rightGroup.ToArray());
                }
                else
                {
                    mode.ResetButtons();
                }

                right = rightGroup.PickRandom();
            }

            // The sprite is loaded from Resources under Images/ by the word's Image name.
            questImg.control.sprite = Resources.Load<Sprite>("Images/" + right.Image);
            questImg.control.SetNativeSize();
            questText.control.text = Localization.Get(right.Quest);
            Game.Sound.Play(SoundNextQuest);
        }

        private void Update()
        {
            // For example, 75.4 seconds displays as "1:15". Clamping to 0 stops the countdown, so
            // GameOver fires once.
            if (time > 0)
            {
                time -= Time.deltaTime;
                timer.text = ((int)(time / 60)) + ":" + ((int)(time % 60)).ToString("00");
                if (time <= 0)
                {
                    time = 0;
                    GameOver(true);
                }
            }
        }

        /// <summary>
        /// True opens the game over screen; false opens the win screen.
        /// </summary>
        private void GameOver(bool lose)
        {
            if (lose)
            {
                Game.UI.Show<ScreenGameover>();
            }
            else
            {
                Game.UI.Show<ScreenWin>();
            }
        }

        protected override void OnHide()
        {
            base.OnHide();
            // Notifies listeners that the passed word list may have changed.
            Game.Events.Send(new EventWordsPassed());
        }

        public void OnGameEvent(EventAdsFullscreen arg)
        {
            adsLocked = arg.Shown;
        }
    }
}
