/*
 * Separates informational messages from error messages in a message window.
 */
namespace GameFramework.UI.Windows
{
	public enum WindowMessageType
	{
		Info,
		Error
	}
}
