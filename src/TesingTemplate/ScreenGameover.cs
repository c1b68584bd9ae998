/*
 * Game over screen that offers a rewarded ad to continue. Continue is enabled only when the
 * session allows it and a rewarded ad is ready. A successful ad sets the session's continue flag
 * and reopens the game screen, which then keeps its error count and progress. WindowWait covers
 * the ad and is hidden in the callback whatever the result.
 */
using GameFramework;
using GameFramework.Attributes;
using UnityEngine;

namespace TesingTemplate
{
    public class ScreenGameover : ScreenCustomBase
    {
        [SerializeField, FoldoutGroup("GUI")]
        private CustomButton Continue;

        protected override void OnShow()
        {
            GameSession data = Game.Get<GameSession>();
            Continue.interactable = data.CanContinue && Game.Ads.IsRewardedReady();
        }

        public void OpenRewardedAds()
        {
            Game.UI.Show<WindowWait>();
            Game.Ads.ShowRewarded(OnRewardedComplete);
        }

        private void OnRewardedComplete(bool success, int value)
        {
            Game.UI.Hide<WindowWait>();

            if (success)
            {
                GameSession data = Game.Get<GameSession>();
                data.Continue = true;
                Game.UI.Show<ScreenGame>();
            }
        }

        public void OpenMoreGames()
        {
            Game.UI.Show<ScreenMoreGames>();
        }

        public void OpenOtherLevels()
        {
            Game.UI.Show<ScreenMode>();
        }
    }
}
