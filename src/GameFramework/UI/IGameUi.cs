/*
 * UI contracts: any component can be shown, windows can also be hidden, and the UI module tracks
 * the active screen and returns components by type.
 */
namespace GameFramework.UI
{
	public interface IGameUiComponent
	{
		void Show();
	}

	public interface IWindow : IGameUiComponent
	{
		void Hide();
	}

	public interface IGameUI : GameFramework.Core.IGameModule
	{
		ScreenBase ActiveScreen { get; set; }

		IScreen BackScreen();
		T Get<T>() where T : class, IGameUiComponent;
		T Show<T>() where T : class, IGameUiComponent;
		T Hide<T>() where T : class, IWindow;
	}
}
