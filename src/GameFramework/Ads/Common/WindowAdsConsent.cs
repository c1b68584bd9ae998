using GameFramework.UI;

namespace GameFramework.Ads.Common
{
    /// <summary>
    /// Asks the player for consent to personalised ads.
    /// </summary>
    public class WindowAdsConsent : WindowBase
    {
        public void ActionAccept()
        {
            Game.Ads.SetConsent(true);
            Hide();
        }

        public void ActionDecline()
        {
            Game.Ads.SetConsent(false);
            Hide();
        }
    }
}
