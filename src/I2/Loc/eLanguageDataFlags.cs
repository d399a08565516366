/*
 * Language data flags; DISABLED, with value 1, is the only member.
 */
namespace I2.Loc
{
	public enum eLanguageDataFlags
	{
		DISABLED = 1,
	}
}
