using GameFramework.UI;

namespace TesingTemplate
{
	/// <summary>
	/// Base of the game's screens.
	/// </summary>
	public abstract class ScreenCustomBase : ScreenBase
	{
	}
}
