/// <summary>
/// Two enums: game lifecycle states, and Normal or Hard levels.
/// </summary>
public enum GameState
{
    WaitingStart,
    GameOn,
    GameOver,
    Paused,
}

public enum LevelType
{
    Normal,
    Hard,
}
