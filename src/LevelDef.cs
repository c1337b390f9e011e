/// <summary>
/// Lists the twelve levels; MainScreen.UpdateModeText maps each to a localized name.
/// </summary>
public enum LevelDef{
	TheEscape,
	OnTheRoof,
	JunkYard,
	Wilderness,
	Downtown,
	Graveyard,
	DustStorm,
	Wilderness2,
	SnowyHills,
	AbandonedMine,
	Harbor,
	Fields
}
