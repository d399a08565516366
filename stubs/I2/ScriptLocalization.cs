// Replacement for I2 Localization's ScriptLocalization: looks a term up in the current language.
namespace I2.Loc
{
	public static class ScriptLocalization
	{
		public static string Get(string Term)
		{
			return LocalizationManager.GetTranslation(Term);
		}
	}
}
