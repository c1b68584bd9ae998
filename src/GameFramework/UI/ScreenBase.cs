using UnityEngine;

namespace GameFramework.UI
{
    /// <summary>
    /// Base of the screens: Show and Hide switch the object on and off.
    /// </summary>
    public class ScreenBase : MonoBehaviour, IScreen
    {
        /// <summary>
        /// The screen this one replaced, set by the UI module.
        /// </summary>
        internal ScreenBase PreviousScreen;

        public void Show()
        {
            gameObject.SetActive(true);
            OnShow();
        }

        public void Hide()
        {
            gameObject.SetActive(false);
            OnHide();
        }

        protected virtual void OnShow()
        {
        }

        protected virtual void OnHide()
        {
        }

        /// <summary>
        /// The screen to go to on the back key, null for none; by default the one shown before.
        /// </summary>
        public virtual ScreenBase BackScreen()
        {
            return PreviousScreen;
        }
    }
}
