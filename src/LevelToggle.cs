using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps exactly one of the Normal and Hard toggles on and stores the choice as 0 or 1 under
/// "gameLevel".
/// </summary>
public class LevelToggle : MonoBehaviour
{
  public Toggle normalToggle;
  public Toggle hardToggle;

  void Start()
  {
    // Load the level state from PlayerPrefs
    int gameLevel = PlayerPrefs.GetInt("gameLevel", (int)LevelType.Normal);

    // Set the toggle states
    normalToggle.isOn = gameLevel == (int)LevelType.Normal;
    hardToggle.isOn = gameLevel == (int)LevelType.Hard;

    // Ensure that one is always selected
    if (!normalToggle.isOn && !hardToggle.isOn)
    {
      // A stored value other than 0 or 1 falls back to Normal.
      normalToggle.isOn = true; // Default to Normal if neither is selected
    }

    // Add listeners to the toggles
    normalToggle.onValueChanged.AddListener(delegate { ToggleDifficulty(normalToggle, hardToggle); });
    // Listeners are added only after the start values are set, so loading the state does not save
    // it back.
    hardToggle.onValueChanged.AddListener(delegate { ToggleDifficulty(hardToggle, normalToggle); });
  }

  void ToggleDifficulty(Toggle changedToggle, Toggle otherToggle)
  {
    // Ensure that at least one toggle remains active
    if (!changedToggle.isOn && !otherToggle.isOn)
    {
      // Turning off the active toggle turns it straight back on, so there is never no selection.
      changedToggle.isOn = true;
    }

    // If the changed toggle is on, set the other toggle to off and update PlayerPrefs
    if (changedToggle.isOn)
    {
      // Setting the other toggle off calls this again for it, which then changes nothing.
      otherToggle.isOn = false;
      PlayerPrefs.SetInt("gameLevel", changedToggle == normalToggle ? (int)LevelType.Normal : (int)LevelType.Hard);
      PlayerPrefs.Save(); // Save the changes
    }
  }
}
