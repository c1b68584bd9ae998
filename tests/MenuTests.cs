/*
 * Taps through the menus as a user would, using Play.Tap and Play.Back and reading the text of
 * Play.Screen, whose lines name open windows in brackets and list buttons after "tap:". Most tests
 * seed GameSession or Game.Options after launch, act, then check the active screen, the screen
 * text or the lines Play.Log captured. Tests of kept settings quit or relaunch with keepPrefs so
 * the saved prefs are read back.
 */
using System.Linq;
using GameFramework;
using GameFramework.Sounds;
using GameFramework.UI;
using TesingTemplate;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The screens outside a round, as a user taps them in the player.
    /// </summary>
    public class MenuTests
    {
        [Fact]
        public void MainScreenShowsPassedWordsPerComplexity()
        {
            Play.Launch();
            Game.Get<GameSession>().WordsPassedList.AddRange(new[] { "cat", "house" });
            Play.Tap("Easy");
            // The counts are checked on the main screen shown again after the words were added.
            Play.Back();

            // Of 12 words, 4 per complexity: cat counts toward Easy, house does not, and neither
            // is Hard, giving 2/12, 1/4 and 0/4.
            Assert.Contains("PassedAll: 2 / 12", Play.Screen);
            Assert.Contains("PassedEasy: 1 / 4", Play.Screen);
            Assert.Contains("PassedHard: 0 / 4", Play.Screen);
        }

        [Theory]
        [InlineData("PrivacyPolicy", "OpenURL https://example.com/privacy")]
        [InlineData("Rate", "OpenURL market://details?id=com.example.wordquiz")]
        public void MainScreenLinksOpenTheirAddresses(string button, string line)
        {
            Play.Launch();

            Assert.Contains(line, Play.Log(() => Play.Tap(button)));
        }

        [Theory]
        [InlineData("Easy", typeof(ScreenMode), 1)]
        [InlineData("AllWords", typeof(ScreenMode), 0)]
        [InlineData("Learn", typeof(ScreenLearn), 0)]
        [InlineData("MoreGames", typeof(ScreenMoreGames), 2)]
        public void MainScreenButtonsOpenTheirScreens(string button, System.Type screen, int complexity)
        {
            Play.Launch();
            // Starting from 2 tells the cases apart: Easy sets 1, AllWords and Learn set 0, and
            // MoreGames leaves it at 2.
            Game.Get<GameSession>().Complexity = 2;

            Play.Tap(button);

            Assert.IsType(screen, Game.UI.ActiveScreen);
            Assert.Equal(complexity, Game.Get<GameSession>().Complexity);
        }

        [Fact]
        public void BackKeyOpensQuitOnMainGoesBackElsewhereAndQuitSaves()
        {
            Play.Launch();
            Play.Tap("Easy");
            Play.Tap("Table");
            // Back pops one screen at a time (Table to Mode to Main); only on Main does it open
            // the quit window.
            Play.Back();
            Assert.IsType<ScreenMode>(Game.UI.ActiveScreen);
            Play.Back();
            Assert.IsType<ScreenMain>(Game.UI.ActiveScreen);

            Play.Back();
            Assert.Contains("[WindowQuit]", Play.Screen);
            Game.Options.SoundMute = true;
            Play.Tap("Quit");

            // Quit both ends the app and saves, as the relaunch with keepPrefs still has SoundMute
            // set.
            Assert.True(Engine.Quitted);
            Play.Launch(keepPrefs: true);
            Assert.True(Game.Options.SoundMute);
        }

        [Fact]
        public void SettingsTogglesSwitchSoundAndMusicAndAreKept()
        {
            Play.Launch();
            var sound = Game.Get<GameModuleSound>();
            // Play returns a positive value while sound is on, and 0 once it is muted.
            Assert.True(sound.Play("click") > 0);
            Play.Tap("Settings");
            Assert.Contains("Sound/on | Music/on", Play.Screen);

            Play.Tap("Sound");
            Play.Tap("Music");

            Assert.True(Game.Options.SoundMute && Game.Options.MusicMute);
            Assert.Equal(0, sound.Play("click"));
            // Music muting shows on the module's private music source rather than through Play.
            Assert.True(Play.Field<AudioSource>(sound, "_music").mute);
            Application.Quit();
            Play.Launch(keepPrefs: true);
            Play.Tap("Settings");
            Assert.Contains("Sound/off | Music/off", Play.Screen);
        }

        [Fact]
        public void LanguageButtonSwitchesTextsOpensMainWithSettingsAndIsKept()
        {
            Play.Launch();
            Play.Tap("Settings");
            Play.Tap("Language");
            Assert.Contains("tap: Language/English | Language/Русский", Play.Screen);

            // Choosing a language returns to Main with the settings window still open.
            Play.Tap("Русский");

            Assert.IsType<ScreenMain>(Game.UI.ActiveScreen);
            Assert.Contains("[WindowSettings]", Play.Screen);
            Play.Launch(keepPrefs: true);
            Play.Tap("Medium");
            Play.Tap("Variable");
            // After relaunch with kept prefs, the Medium answer for house shows as Дом, so Russian
            // was saved.
            Assert.Contains("Answer/Дом", Play.Screen);
        }

        [Fact]
        public void ModeScreenShowsItsComplexityAndOpensTheRest()
        {
            Play.Launch();
            Play.Tap("Hard");
            Assert.Contains("Level: Hard", Play.Screen);
            Assert.DoesNotContain("Level: Easy", Play.Screen);

            Play.Tap("Tickets");
            Assert.IsType<ScreenTickets>(Game.UI.ActiveScreen);
            Play.Back();
            Play.Tap("Learn");
            Play.Tap("Table");
            Assert.IsType<ScreenTable>(Game.UI.ActiveScreen);
            Play.Back();
            Play.Back();
            Play.Tap("Exclusion");
            Assert.IsType<ScreenGame>(Game.UI.ActiveScreen);
            // Exclusion shows no question picture, while VariableTime shows one and starts its
            // timer at 0:59.
            Assert.DoesNotContain("QuestImage:", Play.Screen);

            Play.Back();
            Play.Tap("VariableTime");

            Assert.Contains("QuestImage: [", Play.Screen);
            Assert.Contains("Time: 0:59", Play.Screen);
            Assert.Empty(Engine.Errors);
        }

        [Theory]
        [InlineData("AllWords", 12)]
        [InlineData("Easy", 4)]
        public void TableListsTheWordsAndATapShowsOneInTheViewer(string level, int count)
        {
            Play.Launch();
            Play.Tap(level);
            Play.Tap("Table");
            // Counts occurrences of "Word/": 12 listed words split the text into 13 pieces.
            Assert.Equal(count, Play.Screen.Split("Word/").Length - 1);

            Play.Tap("Word/Cat");

            Assert.Contains("[WindowWordViewer]", Play.Screen);
            Assert.Contains("Quest: It says meow and loves milk.", Play.Screen);
            Assert.Contains("Description: A small furry pet that purrs.", Play.Screen);
            Assert.Contains("Picture: [cat]", Play.Screen);
        }

        [Fact]
        public void TicketsRevealTheCardAndDealTheWholeDeckBeforeReshuffling()
        {
            Play.Launch();
            Play.Tap("Learn");
            Play.Tap("Easy");
            var dealt = new System.Collections.Generic.List<string>();
            for (var i = 0; i < 5; i++)
            {
                Assert.Contains("Name: ?", Play.Screen);
                Assert.DoesNotContain("Picture:", Play.Screen);
                Play.Tap("OpenResult");
                // Takes the revealed name from the line holding "Name:", e.g. "Name: Cat" gives
                // Cat, whose picture must be [cat].
                var name = Play.Screen.Split('\n').First(l => l.Contains("Name:")).Split(": ")[1].Trim();
                Assert.Contains("Picture: [" + name.ToLower() + "]", Play.Screen);
                dealt.Add(name);
                Play.Tap("Next");
            }

            // The 4 Easy words are dealt once each before any repeat; the fifth deal reshuffles
            // and so repeats one of them.
            Assert.Equal(4, dealt.Take(4).Distinct().Count());
            Assert.Contains(dealt[4], dealt.Take(4));
        }

        [Fact]
        public void MoreGamesListsTheAppsAndATapOpensItsStorePage()
        {
            Play.Launch();
            Play.Tap("MoreGames");
            Assert.Contains("tap: App/Puzzles | App/Colors", Play.Screen);

            Assert.Contains("OpenURL market://details?id=com.example.colors", Play.Log(() => Play.Tap("App/Colors")));
        }

        [Fact]
        public void CustomButtonShowsPressedAndDisabledLooksAndClicksOnlyWhenEnabled()
        {
            Play.Launch();
            // Takes the Settings button of the main screen, whose Image shows its pressed and
            // disabled looks.
            var button = Game.UI.ActiveScreen.GetComponentsInChildren<CustomButton>().First(b => b.name == "Settings");
            var background = button.GetComponent<Image>();

            button.OnPointerDown(null);
            Assert.Equal(Color.gray, background.color);
            button.OnPointerUp(null);
            Assert.Equal(Color.white, background.color);
            button.interactable = false;
            // A disabled button fades to alpha 0.5, and a click on it does not open the settings
            // window.
            Assert.Equal(0.5f, background.color.a);
            button.OnPointerClick(null);
            Assert.DoesNotContain("[WindowSettings]", Play.Screen);

            button.interactable = true;
            button.OnPointerClick(null);
            Assert.Contains("[WindowSettings]", Play.Screen);
        }
    }
}
