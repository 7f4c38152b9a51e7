/// <summary>
/// Build indexes of the scenes loaded by number.
/// </summary>
public enum SceneIndex
{
  GameScreen = 1
}
