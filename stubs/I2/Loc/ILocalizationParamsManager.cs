// Stand-in for I2 Localization's ILocalizationParamsManager (a source of named {[PARAM]} values).
namespace I2.Loc
{
    public interface ILocalizationParamsManager
    {
        string GetParameterValue(string Param);
    }
}
