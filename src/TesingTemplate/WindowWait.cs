/*
 * Empty window that the game over screen shows while a rewarded ad plays.
 */
using GameFramework.UI;

namespace TesingTemplate
{
	public class WindowWait : WindowBase
	{
	}
}
