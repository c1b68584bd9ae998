/*
 * Pins down core rules by launching the game and inspecting its objects directly: what is saved
 * and restored across launches, what Clear keeps, how Add and events behave, and how localization
 * picks and keeps its language.
 */
using System.Collections.Generic;
using GameFramework;
using GameFramework.Ads;
using GameFramework.Sounds;
using TesingTemplate;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The rules of the core, events, session and localization the jobs rest on.
    /// </summary>
    public class CoreTests
    {
        /// <summary>
        /// Pong has no listener, so sending it checks that an event reaches only listeners of its
        /// own type.
        /// </summary>
        private struct Ping : IGameEvent
        {
            public string Text;
        }

        private struct Pong : IGameEvent
        {
        }

        private class Listener : IGameEventListener<Ping>
        {
            public readonly List<string> Texts = new List<string>();

            public void OnGameEvent(Ping arg)
            {
                Texts.Add(arg.Text);
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void SessionSavedOnFocusLossOrQuitIsRestoredByANewCore(bool quit)
        {
            Play.Launch();
            Game.Options.MusicMute = true;
            Game.Get<GameSession>().WordsPassedList.Add("cat");
            // Both quitting and losing focus must save the options and session, since the relaunch
            // with keepPrefs reads them back.
            if (quit)
            {
                Application.Quit();
            }
            else
            {
                Engine.SetFocus(false);
            }

            Play.Launch(keepPrefs: true);

            Assert.True(Game.Options.MusicMute);
            Assert.Equal(new[] { "cat" }, Game.Get<GameSession>().WordsPassedList);
        }

        [Fact]
        public void ClearKeepsGlobalObjectsAndDropsTheScene()
        {
            Play.Launch();
            var session = Game.Get<GameSession>();

            // Global objects such as the session, config and sound module survive; the screen, its
            // answer listeners and the Ready state do not.
            Game.Core.Clear();

            Assert.Same(session, Game.Get<GameSession>());
            Assert.NotNull(Game.Get<GameConfig>());
            Assert.NotNull(Game.Get<GameModuleSound>());
            Assert.Null(Game.Get<ScreenGame>());
            Assert.Equal(0, Game.Events.CalculateListeners(new EventAnswerSelect()));
            Assert.False(Game.HasState(GameState.Ready));
        }

        [Fact]
        public void AddReturnsWhatIsThere()
        {
            Play.Launch();

            Assert.Same(Game.Get<GameSession>(), Game.Core.Add<GameSession>());
            // Add on a type already present hands back that instance instead of making a second
            // one.
            Assert.Same(Game.Ads, Game.Core.Add<GameModuleAds>());
        }

        [Fact]
        public void EventReachesItsTypedListenersOnly()
        {
            Play.Launch();
            var listener = new Listener();
            Game.Events.AddListener(listener);

            Game.Events.Send(new Pong());
            Game.Events.Send(new Ping { Text = "typed" });
            // Sending with an explicit runtime type reaches the same typed listener as the generic
            // send.
            Game.Events.Send(new Ping { Text = "runtime" }, typeof(Ping));
            Game.Events.RemoveListener(listener);
            Game.Events.Send(new Ping { Text = "removed" });

            Assert.Equal(new[] { "typed", "runtime" }, listener.Texts);
        }

        [Fact]
        public void LocalizationUsesTheChosenLanguageKeptAcrossLaunchesAndFallsBackToTheKey()
        {
            Play.Launch();
            Assert.Equal("Cat", Localization.Get("word_cat"));

            Localization.language = "ru";
            Play.Launch(keepPrefs: true);

            // The language set before relaunch is kept in prefs, and an unknown key comes back as
            // the key itself.
            Assert.Equal("Кот", Localization.Get("word_cat"));
            Assert.Equal("no_such_key", Localization.Get("no_such_key"));
        }
    }
}
