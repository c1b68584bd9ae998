/*
 * Plays whole quiz rounds through the Play helpers, seeing the game only as a user would: the
 * printed screen, taps by label, the back key and Engine.Run for game time. Each test begins with
 * Start, a first launch that taps a complexity and then a mode. The private readers parse the
 * screen's "tap: " lines into labels, and Answers, Keys, Slots and Blocks filter those labels by
 * prefix. A change to the label format therefore breaks every reader at once. Wrong and Word both
 * depend on the localized name of the word being asked.
 */
using System;
using System.Linq;
using GameFramework;
using GameFramework.Ads.Common;
using TesingTemplate;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Quiz rounds of every mode played through the player's scene; Easy words unless
    /// told, AnswerCount 3, 3 lives, 12 blocks (2 opened, 3 free, 4 kept closed).
    /// </summary>
    public class RoundTests
    {
        /// <summary>
        /// The line Play.Log must capture for a tap to count as having shown a rewarded video.
        /// </summary>
        private const string RewardedShown = "Ads stand-in: rewarded video shown";

        /// <summary>
        /// One wrong tap costs a life but keeps the round going, and the win screen still counts
        /// that mistake. PlayAgain restarts with zero answers and full lives. Back then leads to
        /// the mode screen, and two more Backs reach the quit window.
        /// </summary>
        [Fact]
        public void VariableIsWonAfterAnswerCountRightAnswersAndTheWinShowsTheMistakes()
        {
            Start("Variable");
            Assert.Equal(4, Answers().Length);
            Play.Tap(Wrong()[0]);
            Assert.Equal(2, Lives());

            // The counter is checked before each right tap, so it reads 0, 1 and 2, and the third
            // right tap wins.
            for (var done = 0; done < 3; done++)
            {
                Assert.Contains("Answers: " + done + " / 3", Play.Screen);
                Play.Tap(Play.RightName());
            }

            Assert.IsType<ScreenWin>(Game.UI.ActiveScreen);
            Assert.Contains("Mistakes: 1", Play.Screen);
            Play.Tap("PlayAgain");
            Assert.IsType<ScreenGame>(Game.UI.ActiveScreen);
            Assert.Contains("Answers: 0 / 3", Play.Screen);
            Assert.Equal(3, Lives());

            Play.Back();
            Assert.IsType<ScreenMode>(Game.UI.ActiveScreen);
            Play.Back();
            Play.Back();
            Assert.Contains("[WindowQuit]", Play.Screen);
        }

        /// <summary>
        /// Each case loses all three lives. Continue is enabled for Variable and Exclusion in the
        /// invariant culture. It is disabled for VariableTime and for Variable under de-DE, whose
        /// region is in the EU.
        /// </summary>
        [Theory]
        [InlineData("Variable", "", true)]
        [InlineData("Exclusion", "", true)]
        [InlineData("VariableTime", "", false)]
        [InlineData("Variable", "de-DE", false)]
        public void LosingEveryLifeEndsTheRoundWithContinueOnlyWhenAllowedAndAVideoIsReady(string mode, string culture, bool canContinue)
        {
            Start(mode, culture: culture);
            var wrong = Wrong();

            // lives runs 2 then 1, so wrong[0] and wrong[1] are tapped with the count checked
            // after each, and wrong[2] is the third mistake; this needs all three wrong answers of
            // the four offered.
            for (var lives = 2; lives >= 1; lives--)
            {
                Play.Tap(wrong[2 - lives]);
                Assert.Equal(lives, Lives());
            }
            Play.Tap(wrong[2]);

            Assert.IsType<ScreenGameover>(Game.UI.ActiveScreen);
            Assert.Equal(3, Game.Get<GameSession>().Error);
            Assert.Contains(canContinue ? "Continue" : "Continue (disabled)", Taps());
        }

        /// <summary>
        /// After 58.5 s the timer already reads 0:00 while the round goes on. One more second ends
        /// it on the game-over screen, and this mode never offers continue.
        /// </summary>
        [Fact]
        public void VariableTimeIsLostWhenTheTimerReachesZeroWithoutContinue()
        {
            Start("VariableTime");
            Assert.Contains("Time: 0:5", Play.Screen);

            Engine.Run(58.5f);
            Assert.IsType<ScreenGame>(Game.UI.ActiveScreen);
            Assert.Contains("Time: 0:00", Play.Screen);

            Engine.Run(1);
            Assert.IsType<ScreenGameover>(Game.UI.ActiveScreen);
            Assert.Contains("Continue (disabled)", Taps());
        }

        /// <summary>
        /// Three taps either win with AnswerCount 3 or lose with three different wrong answers
        /// against 3 lives. Both end screens then send each button to the same place.
        /// </summary>
        [Theory]
        [InlineData(true, "MoreGames", typeof(ScreenMoreGames))]
        [InlineData(true, "OtherLevels", typeof(ScreenMode))]
        [InlineData(false, "MoreGames", typeof(ScreenMoreGames))]
        [InlineData(false, "OtherLevels", typeof(ScreenMode))]
        public void TheEndOfARoundLeadsToMoreGamesOrOtherLevels(bool won, string button, Type screen)
        {
            Start("Variable");
            var wrong = Wrong();
            for (var i = 0; i < 3; i++)
            {
                Play.Tap(won ? Play.RightName() : wrong[i]);
            }
            Assert.IsType(won ? typeof(ScreenWin) : typeof(ScreenGameover), Game.UI.ActiveScreen);

            Play.Tap(button);

            Assert.IsType(screen, Game.UI.ActiveScreen);
        }

        /// <summary>
        /// A wrong letter leaves every slot blank and returns its key. The keys are compared
        /// sorted, so only which letters remain is checked, not their order.
        /// </summary>
        [Fact]
        public void LettersLiteIsWonByTappingTheLettersAndAWrongLetterFliesBack()
        {
            Start("LettersLite", "Medium");
            var word = Word();
            var keys = Keys();
            // This throws if every key is the word's first letter.
            var wrong = keys.First(k => k != word[0]);

            Play.Tap("Key/" + wrong);

            Assert.Equal(new string('_', word.Length), Slots());
            Assert.Equal(keys.OrderBy(k => k), Keys().OrderBy(k => k));
            for (var done = 0; done < 3; done++)
            {
                Assert.Contains("Answers: " + done + " / 3", Play.Screen);
                Spell();
            }
            Assert.IsType<ScreenWin>(Game.UI.ActiveScreen);
            Assert.Contains("Mistakes: 0", Play.Screen);
        }

        /// <summary>
        /// LettersHard puts a letter that is not in the word into the next slot. Tapping a filled
        /// slot clears it and gives its letter back to the keyboard.
        /// </summary>
        [Fact]
        public void LettersHardWritesAnyLetterAndAClearedSlotGetsItsLetterBackOnTheKeyboard()
        {
            Start("LettersHard");
            var word = Word();
            // blanks covers the slots after the first two; for example, a five-letter word gives
            // "___".
            var blanks = new string('_', word.Length - 2);
            var wrong = Keys().First(k => !word.Contains(k));
            Play.Tap("Key/" + word[0]);
            Play.Tap("Key/" + wrong);
            Assert.Equal(word.Substring(0, 1) + wrong + blanks, Slots());

            Play.Tap("Slot/" + wrong);
            Assert.Equal(word.Substring(0, 1) + "_" + blanks, Slots());
            Assert.Contains(word[1], Keys());
            Play.Tap("Slot/" + word[0]);
            Assert.Equal("__" + blanks, Slots());
            Assert.Contains(word[0], Keys());

            Spell();
            Assert.Contains("Answers: 1 / 3", Play.Screen);
        }

        /// <summary>
        /// A wrong first letter plus the rest of the word fills every slot and counts one mistake,
        /// yet the round stays open. The extra key tap on full slots changes nothing, which the
        /// Slots check after clearing shows.
        /// </summary>
        [Fact]
        public void AFullWrongWordInLettersHardCanStillBeCorrected()
        {
            Start("LettersHard");
            var word = Word();
            var wrong = Keys().First(k => !word.Contains(k));
            Play.Tap("Key/" + wrong);
            foreach (var letter in word.Substring(1))
            {
                Play.Tap("Key/" + letter);
            }
            Assert.Equal(1, Game.Get<GameSession>().Error);

            Play.Tap("Key/" + Keys()[0]);
            Play.Tap("Slot/" + wrong);

            Assert.Equal("_" + word.Substring(1), Slots());
            Play.Tap("Key/" + word[0]);
            Assert.Contains("Answers: 1 / 3", Play.Screen);
            // Engine.Errors must stay empty even through the tap on full slots.
            Assert.True(Engine.Errors.Count == 0, string.Join("\n", Engine.Errors));
        }

        /// <summary>
        /// Help shows a video and then puts word[1] into the second slot. In LettersHard this
        /// replaces the wrong letter typed there, so both modes end with two right letters and the
        /// rest blank.
        /// </summary>
        [Theory]
        [InlineData("LettersLite")]
        [InlineData("LettersHard")]
        public void HelpShowsARewardedVideoAndThenPlacesTheNextLetter(string mode)
        {
            Start(mode);
            var word = Word();
            Play.Tap("Key/" + word[0]);
            if (mode == "LettersHard")
            {
                Play.Tap("Key/" + Keys().First(k => !word.Contains(k)));
            }

            // Play.Log collects the error-stream lines written during the tap, which is where the
            // video line appears.
            var log = Play.Log(() => Play.Tap("Help"));

            Assert.Contains(RewardedShown, log);
            Assert.Equal(word.Substring(0, 2) + new string('_', word.Length - 2), Slots());
        }

        /// <summary>
        /// Each of the 3 groups offers 4 pictures. Every right tap removes one, so the offer
        /// shrinks 4, 3, 2, 1, and the counter moves only when a group is emptied. The removal
        /// check is skipped on the last tap because that tap ends the group.
        /// </summary>
        [Fact]
        public void ExclusionRemovesEachGuessedPictureAndCountsAGroupOnceAllItsWordsAreGuessed()
        {
            Start("Exclusion");

            for (var done = 0; done < 3; done++)
            {
                for (var left = 4; left > 0; left--)
                {
                    Assert.Equal(left, Answers().Length);
                    Assert.Contains("Answers: " + done + " / 3", Play.Screen);
                    var right = Play.RightName();
                    Play.Tap(right);
                    if (left > 1)
                    {
                        Assert.DoesNotContain(right, Answers());
                    }
                }
            }
            Assert.IsType<ScreenWin>(Game.UI.ActiveScreen);
        }

        /// <summary>
        /// An answer label that starts with "[" is read as a picture without a title; Easy words
        /// show titles and Hard ones do not.
        /// </summary>
        [Theory]
        [InlineData("Easy", true)]
        [InlineData("Hard", false)]
        public void ExclusionShowsThePictureTitlesBelowTheHardWords(string complexity, bool titles)
        {
            Start("Exclusion", complexity);

            Assert.All(Answers(), a => Assert.Equal(titles, !a.StartsWith("[")));
        }

        /// <summary>
        /// Of 12 blocks, 2 start open, so 10 are tappable.
        /// </summary>
        [Fact]
        public void BlocksOpenTheFirstOnesThenFreeOnesThenOnePerRewardedVideoDownToTheMinimum()
        {
            Start("Blocks");
            Assert.Equal(10, Blocks().Length);

            // Trace: taps at closed 9, 8 and 7 are free, and closed 6, 5 and 4 each show a video
            // (closed < 7). Once 3 free ones are used the remaining blocks are marked "/AD", and
            // at the minimum of 4 they are marked "/X".
            for (var closed = 9; closed >= 4; closed--)
            {
                var log = Play.Log(() => Play.Tap(Blocks()[0].Split('/')[0]));
                Assert.Equal(closed, Blocks().Length);
                Assert.Equal(closed < 7, log.Contains(RewardedShown));
                var mark = closed > 7 ? "" : closed > 4 ? "/AD" : "/X";
                Assert.All(Blocks(), b => Assert.Equal(b.Split('/')[0] + mark, b));
            }

            // At 4 closed, a tap opens nothing and shows no video.
            var last = Play.Log(() => Play.Tap(Blocks()[0].Split('/')[0]));
            Assert.Equal(4, Blocks().Length);
            Assert.DoesNotContain(RewardedShown, last);

            // Finishing the word resets the next question to 10 tappable blocks.
            Spell();
            Assert.Contains("Answers: 1 / 3", Play.Screen);
            Assert.Equal(10, Blocks().Length);
        }

        /// <summary>
        /// One right answer followed by the three wrong ones loses. Continue shows a video,
        /// restores 3 lives and keeps the answer done, and the win still counts all 3 mistakes.
        /// </summary>
        [Fact]
        public void TheRewardOfAContinueResumesTheRoundWithTheAnswersDone()
        {
            Start("Variable");
            Play.Tap(Play.RightName());
            foreach (var w in Wrong())
            {
                Play.Tap(w);
            }
            Assert.IsType<ScreenGameover>(Game.UI.ActiveScreen);

            var log = Play.Log(() => Play.Tap("Continue"));

            Assert.Contains(RewardedShown, log);
            Assert.IsType<ScreenGame>(Game.UI.ActiveScreen);
            Assert.Contains("Answers: 1 / 3", Play.Screen);
            Assert.Equal(3, Lives());
            Play.Tap(Play.RightName());
            Play.Tap(Play.RightName());
            Assert.IsType<ScreenWin>(Game.UI.ActiveScreen);
            Assert.Contains("Mistakes: 3", Play.Screen);
        }

        /// <summary>
        /// While an interstitial is reported shown, a right tap neither counts nor changes the
        /// question. The event with false turns answers back on.
        /// </summary>
        [Fact]
        public void AnswersAreIgnoredWhileAFullscreenAdIsShown()
        {
            Start("Variable");
            var right = Play.RightName();

            Game.Events.Send(new EventAdsFullscreen(true, EventAdsFullscreen.Type.Interstitial));
            Play.Tap(right);
            Assert.Contains("Answers: 0 / 3", Play.Screen);
            Assert.Equal(right, Play.RightName());

            Game.Events.Send(new EventAdsFullscreen(false, EventAdsFullscreen.Type.Interstitial));
            Play.Tap(right);
            Assert.Contains("Answers: 1 / 3", Play.Screen);
        }

        /// <summary>
        /// Letter tiles are the non-Key CharButtons; the assertion counts name.Length of them, the
        /// space included. "ice cream" (9) fits one line at y -45. "ice cream sandwich" (18) puts
        /// 10 characters at y 0 and "sandwich" at y -90.
        /// </summary>
        [Theory]
        [InlineData("ice cream", 9, -45f, -45f)]
        [InlineData("ice cream sandwich", 10, 0f, -90f)]
        public void LettersBreakALongNameOfSeveralWordsBeforeItsLongestWord(string name, int lineOne, float yOne, float yTwo)
        {
            Play.Launch();
            var config = Game.Get<GameConfig>();
            // The config is changed after launch and before the Easy tap, so this one word, with
            // MaxLetters 99 lifting the length limit, is the only word in play.
            config.Params.MaxLetters = 99;
            config.Words = new[] { new Word { Key = "long", Name = name, Quest = "quest_cat", Image = "cat", Complexity = 1 } };
            Play.Tap("Easy");

            Play.Tap("LettersLite");

            var tiles = Game.UI.ActiveScreen.GetComponentsInChildren<CharButton>().Where(c => !c.name.StartsWith("Key"));
            var y = tiles.Select(t => ((RectTransform)t.transform).anchoredPosition.y).ToArray();
            Assert.Equal(Enumerable.Repeat(yOne, lineOne).Concat(Enumerable.Repeat(yTwo, name.Length - lineOne)), y);
        }

        private static void Start(string mode, string complexity = "Easy", string culture = "")
        {
            Play.Launch(culture: culture);
            Play.Tap(complexity);
            Play.Tap(mode);
            Assert.IsType<ScreenGame>(Game.UI.ActiveScreen);
        }

        /// <summary>
        /// Taps the missing letters of the word asked in order, then lets the next word come.
        /// </summary>
        private static void Spell()
        {
            // Each pass taps the key for the first blank slot, so letters that are already open
            // are skipped. The loop stops after word.Length taps or once no blank remains.
            var word = Word();
            for (var n = 0; n < word.Length && Slots().Contains('_'); n++)
            {
                Play.Tap("Key/" + word[Slots().IndexOf('_')]);
            }
            // The answer counter and the next word are checked only after this second of game
            // time.
            Engine.Run(1);
        }

        private static string[] Taps()
        {
            // A line such as "tap: A | B" is trimmed, its 5-character "tap: " prefix dropped, and
            // the rest split on " | ".
            return Play.Screen.Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith("tap: "))
                .SelectMany(l => l.Substring(5).Split(" | ")).ToArray();
        }

        private static string[] Answers()
        {
            return Taps().Where(t => t.StartsWith("Answer/")).Select(t => t.Substring(7)).ToArray();
        }

        private static string[] Wrong()
        {
            // Answers are compared with the localized name, so this holds every offered answer but
            // the right one: three of four in Variable.
            return Answers().Where(a => a != Play.RightName()).ToArray();
        }

        private static int Lives()
        {
            // Each remaining life is printed as its own "Life: <3" line.
            return Play.Screen.Split('\n').Count(l => l.Trim() == "Life: <3");
        }

        private static string[] Blocks()
        {
            return Taps().Where(t => t.StartsWith("Block")).ToArray();
        }

        private static string Keys()
        {
            // Key labels are joined into one string, one entry per key, so string methods such as
            // Contains and First work on the letters.
            return string.Concat(Taps().Where(t => t.StartsWith("Key/")).Select(t => t.Substring(4)));
        }

        /// <summary>
        /// The slots in order, a blank one as '_'.
        /// </summary>
        private static string Slots()
        {
            // A bare "Slot" is a blank; "Slot/X" yields X.
            return string.Concat(Taps().Where(t => t.StartsWith("Slot")).Select(t => t == "Slot" ? "_" : t.Substring(5)));
        }

        private static string Word()
        {
            // Only letters survive, upper-cased; for example, "ice cream" becomes "ICECREAM".
            return new string(Play.RightName().ToUpperInvariant().Where(char.IsLetter).ToArray());
        }
    }
}
