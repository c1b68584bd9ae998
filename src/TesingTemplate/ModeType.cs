/*
 * Identifiers for the quiz modes, including lite and hard letter variants.
 */
namespace TesingTemplate
{
	public enum ModeType
	{
		Variable,
		VariableTime,
		LettersLite,
		LettersHard,
		Exclusion,
		Blocks
	}
}
