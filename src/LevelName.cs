/// <summary>
/// The levels of the game; each member's ToString gives the key used for its settings and tip text.
/// </summary>
public enum LevelName
{
    Level1,
    Level2,
    Level3,
    Level4,
    Level5,
    Level6,
    Level7,
}
