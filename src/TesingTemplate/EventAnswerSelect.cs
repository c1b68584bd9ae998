/*
 * Game event carrying an answer string; GameModeLetters sends it once every letter slot is filled.
 */
using GameFramework;

namespace TesingTemplate
{
    public struct EventAnswerSelect : IGameEvent
    {
		public string answer;
	}
}
