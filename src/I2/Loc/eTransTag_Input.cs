/*
 * Input tags where Any is zero, followed by PC and Touch.
 */
namespace I2.Loc
{
	public enum eTransTag_Input
	{
		Any=0,
		PC,	
		Touch
	}	
}
