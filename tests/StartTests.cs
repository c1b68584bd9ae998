/*
 * Checks that a first launch leaves the game initialized, awakened and ready on the main screen
 * with no engine errors. The assembly attribute runs tests one at a time, because Play changes
 * process-wide culture, prefs and the error stream.
 */
using GameFramework;
using Player;
using TesingTemplate;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void PlayerSceneStartsReadyOnTheFirstScreen()
        {
            Play.Launch();

            Assert.True(Game.HasState(GameState.Initialized | GameState.Awakened | GameState.Ready));
            Assert.IsType<ScreenMain>(Game.UI.ActiveScreen);
            Assert.StartsWith("[ScreenMain]", Play.Screen);
            Assert.Empty(Engine.Errors);
        }
    }
}
