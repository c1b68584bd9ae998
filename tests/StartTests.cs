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
            PlayerPrefs.DeleteAll();
            GameScene.Start();

            Assert.True(Game.HasState(GameState.Initialized | GameState.Awakened | GameState.Ready));
            Assert.IsType<ScreenMain>(Game.UI.ActiveScreen);
            Assert.Contains("[ScreenMain]", ConsolePlayer.Screen());
            Assert.Empty(Engine.Errors);
        }
    }
}
