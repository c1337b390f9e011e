/*
 * Static accessors that translate terms through LocalizationManager. The Get overloads fill in
 * right-to-left defaults, and the nested classes expose fixed term keys as properties.
 */
namespace I2.Loc
{
  public static class ScriptLocalization
  {
    public static string Get( string Term )
    {
	    // Defaults: the RTL fix follows the current language direction, the max line length is 0
	    // and numbers are not ignored.
	    return LocalizationManager.GetTermTranslation( Term, LocalizationManager.IsRight2Left, 0, false );
    }
    
    /// <summary>
    /// Unlike the one-argument form, the caller chooses the RTL fix here instead of the language
    /// direction.
    /// </summary>
    public static string Get( string Term, bool FixForRTL )
    {
	    return LocalizationManager.GetTermTranslation( Term, FixForRTL, 0, false );
    }
    
    public static string Get( string Term, bool FixForRTL, int maxLineLengthForRTL )
    {
	    return LocalizationManager.GetTermTranslation( Term, FixForRTL, maxLineLengthForRTL, false );
    }

    /// <summary>
    /// Passes all four options straight through; the other overloads call the same method with
    /// defaults for the options they leave out.
    /// </summary>
    public static string Get( string Term, bool FixForRTL, int maxLineLengthForRTL, bool ignoreNumbers )
    {
	    return LocalizationManager.GetTermTranslation( Term, FixForRTL, maxLineLengthForRTL, ignoreNumbers );
    }
    
    /// <summary>
    /// Each property translates on every read, with no caching, so a language change shows on the
    /// next access.
    /// </summary>
    public static class LevelSelection
    {
	    public static string VHard { get { return Get("LevelSelection/VHard"); } }
	    public static string VeryHard { get { return Get("LevelSelection/VeryHard"); } }
	    public static string LevelNameWilderness { get { return Get("LevelSelection/LevelNameWilderness"); } }
	    public static string LevelNameTheEscape { get { return Get("LevelSelection/LevelNameTheEscape"); } }
	    public static string LevelNameOnTheRoof { get { return Get("LevelSelection/LevelNameOnTheRoof"); } }
	    public static string LevelNameJunkYard { get { return Get("LevelSelection/LevelNameJunkYard"); } }
	    public static string LevelNameDowntown { get { return Get("LevelSelection/LevelNameDowntown"); } }
	    public static string LevelNameGraveyard { get { return Get("LevelSelection/LevelNameGraveyard"); } }
	    public static string LevelNameDustStorm { get { return Get("LevelSelection/LevelNameDustStorm"); } }
	    public static string LevelNameWilderness2 { get { return Get("LevelSelection/LevelNameWilderness2"); } }
	    public static string LevelNameSnowyHills { get { return Get("LevelSelection/LevelNameSnowyHills"); } }
	    public static string LevelNameAbandonedMine { get { return Get("LevelSelection/LevelNameAbandonedMine"); } }
	    public static string LevelNameHarbor { get { return Get("LevelSelection/LevelNameHarbor"); } }
	    public static string LevelNameFields { get { return Get("LevelSelection/LevelNameFields"); } }
	    public static string Insane { get { return Get("LevelSelection/Insane"); } }
	    public static string Infinite { get { return Get("LevelSelection/Infinite"); } }
	    public static string Hard { get { return Get("LevelSelection/Hard"); } }

    }
    
    /// <summary>
    /// Main screen terms, exposed the same way as LevelSelection.
    /// </summary>
    public static class MainScreen
    {
	    public static string Stars { get { return Get("MainScreen/Stars"); } }

    }
  }
}
