/*
 * Shows the session's error count after a localized label, for example "<label>: 2". Continue
 * reopens the game screen without setting the continue flag, so a fresh round starts.
 */
using GameFramework;
using GameFramework.Attributes;
using UnityEngine;
using UnityEngine.UI;

namespace TesingTemplate
{
    public class ScreenWin : ScreenCustomBase
    {
        [SerializeField, FoldoutGroup("GUI")]
        private Text Mistrake;

        protected override void OnShow()
        {
            base.OnShow();

            GameSession data = Game.Get<GameSession>();
            Mistrake.text = Localization.Get("text_mistake") + ": " + data.Error;
        }

        public void OpenMoreGame()
        {
            Game.UI.Show<ScreenMoreGames>();
        }

        public void OpenContinue()
        {
            Game.UI.Show<ScreenGame>();
        }

        public void OtherLevels()
        {
            Game.UI.Show<ScreenMode>();
        }
    }
}
