/*
 * Plural tags where Any is zero, followed by Zero, One and Many.
 */
namespace I2.Loc
{
	public enum eTransTag_Plural
	{
		Any = 0,
		Zero,
		One,
		Many,
	}
}
