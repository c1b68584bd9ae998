/*
 * On Start, one button per configured language is built from a pool; each button selects its
 * language and opens the main screen. The buttons fade in one after another on Start and on every
 * show. Manual skips both the building and the fading, so buttons placed in the scene are used as
 * they are. Hiding this screen opens the settings window.
 */
using System.Collections.Generic;
using GameFramework;
using GameFramework.Attributes;
using GameFramework.UI;
using UnityEngine;
using UnityEngine.UI;

namespace TesingTemplate
{
    public class ScreenLanguage : ScreenCustomBase
    {
        [SerializeField, FoldoutGroup("Settings")]
        private GameObjectPool LanguageButtons;
        [SerializeField, FoldoutGroup("Settings")]
        private bool Manual;
        /// <summary>
        /// Serves as both the fade duration and the stagger step. With 0.05, button i starts after
        /// i × 0.05 s, so the third button starts at 0.1 s.
        /// </summary>
        [SerializeField, FoldoutGroup("Settings")]
        private float ShowTime = 0.05f;

        private List<CanvasGroup> buttons = new List<CanvasGroup>();

        protected override void OnShow()
        {
            base.OnShow();

            if (Manual)
            {
                return;
            }

            for (int i = 0; i < buttons.Count; i++)
            {
                buttons[i].alpha = 0;
                LeanTween.alphaCanvas(buttons[i], 1, ShowTime).setDelay(i * ShowTime);
            }
        }

        protected override void OnHide()
        {
            base.OnHide();
            Game.UI.Show<WindowSettings>();
        }

        private void Start()
        {
            if (Manual)
            {
                return;
            }

            var config = Game.Get<GameConfig>();
            foreach (var item in config.Languages)
            {
                // Copied to a local so that each listener captures its own language.
                var lng = item;
                var button = LanguageButtons.Get<CustomButton>();
                button.OnClick.AddListener(() => SelectLanguage(lng.Key));
                button.GetComponentInChildren<Text>().text = lng.Name;
                buttons.Add(button.GetComponent<CanvasGroup>());
            }

            for (int i = 0; i < buttons.Count; i++)
            {
                buttons[i].alpha = 0;
                LeanTween.alphaCanvas(buttons[i], 1, ShowTime).setDelay(i * ShowTime);
            }
        }

        public void SelectLanguage(string lng)
        {
            Localization.language = lng;
            Game.UI.Show<ScreenMain>();
        }
    }
}
