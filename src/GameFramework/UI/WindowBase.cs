using UnityEngine;

namespace GameFramework.UI
{
    /// <summary>
    /// Base of the windows opened over a screen: Show and Hide switch the object on and off.
    /// </summary>
    public class WindowBase : MonoBehaviour, IWindow
    {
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
    }
}
