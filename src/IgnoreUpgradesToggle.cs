using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps the "ignoreUpgrades" flag, stored as 1 or 0, in step with its toggle.
/// </summary>
public class IgnoreUpgradesToggle : MonoBehaviour
{
  public Toggle ignoreUpgradesToggle; // Referência ao Toggle

  void Start()
  {
    // Carregar o estado salvo do "ignoreUpgrades" em PlayerPrefs
    ignoreUpgradesToggle.isOn = PlayerPrefs.GetInt("ignoreUpgrades", 0) == 1;
  }

  /// <summary>
  /// Meant to be wired to the toggle's change event in the inspector.
  /// </summary>
  public void OnToggleChanged()
  {
    // Salvar o novo estado do Toggle em PlayerPrefs
    PlayerPrefs.SetInt("ignoreUpgrades", ignoreUpgradesToggle.isOn ? 1 : 0);
  }
}
