/// <summary>
/// The game difficulty, saved under "gameLevel" as 0 for Normal and 1 for Hard.
/// </summary>
public enum LevelType
{
  Normal,
  Hard
}
