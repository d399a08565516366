/// <summary>
/// Plain data record: a number, a URL, a localization key and a sprite name.
/// </summary>
public class SpecialButton {
	public int number;
	public string openURL;
	public string localizeKey;
	public string spriteName;
}
