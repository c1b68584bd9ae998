/*
 * A window that shows a message marked as either info or error.
 */
namespace GameFramework.UI.Windows
{
	public interface IWindowMessage : IWindow, IGameUiComponent
	{
		void SetContent(WindowMessageType type, string message);
	}
}
