using GameFramework.UI;

namespace GameFramework.Core.Dummies
{
    /// <summary>
    /// Fills the UI slot while the scene has no UI module; it is never ready.
    /// </summary>
    public class DummyGameModuleUI : IGameUI
    {
        public bool IsReady
        {
            get { return false; }
        }

        public ScreenBase ActiveScreen { get; set; }

        public IScreen BackScreen()
        {
            return null;
        }

        public T Get<T>() where T : class, IGameUiComponent
        {
            return null;
        }

        public T Show<T>() where T : class, IGameUiComponent
        {
            return null;
        }

        public T Hide<T>() where T : class, IWindow
        {
            return null;
        }
    }
}
