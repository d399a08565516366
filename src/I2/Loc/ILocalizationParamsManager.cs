/*
 * Contract for returning a string value for a named parameter.
 */
namespace I2.Loc
{
	public interface ILocalizationParamsManager
	{
		string GetParameterValue( string Param );
	}
}
