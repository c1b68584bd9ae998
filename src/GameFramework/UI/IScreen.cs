namespace GameFramework.UI
{
    /// <summary>
    /// A screen fills the view; only one is shown at a time.
    /// </summary>
    public interface IScreen : IGameUiComponent
    {
        void Hide();
    }
}
