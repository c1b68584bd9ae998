using GameFramework;

namespace TesingTemplate
{
	/// <summary>
	/// Sent when a round closes, so the passed-word counts can be refreshed.
	/// </summary>
	public struct EventWordsPassed : IGameEvent
	{
	}
}
