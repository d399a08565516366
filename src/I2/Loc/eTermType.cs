/*
 * Term content kinds; Text is 0 and each later member counts up by one.
 */
namespace I2.Loc
{
	public enum eTermType
	{
		Text=0,
		Font,
		Texture,
		AudioClip,
		GameObject,
		Sprite,
		Material,
		UIAtlas,
		UIFont,
		TK2dFont,
		TK2dCollection,
		Object,
	}
}
