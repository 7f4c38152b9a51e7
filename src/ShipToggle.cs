/*
 * Keeps one ship toggle on, saves that choice to PlayerPrefs and shows a sprite for the ship
 * picked by the summed upgrade levels. Start detaches the toggles from any group, wires listeners
 * and then switches on the saved ship, which runs the same select path as a click. Update
 * recomputes the upgrade total each frame and redraws the sprite only when it changes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[System.Serializable]
public class ShipSprites : MonoBehaviour
{
  public List<Sprite> shipSprites = new List<Sprite>();
}

public class ShipToggle : MonoBehaviour
{
  public List<ShipSprites> shipSprites;
  public Toggle[] shipToggles;
  public Image shipDisplay;

  private int selectedShipIndex;
  private int lastTotalUpgrades = -1;

  void Start()
  {
    InitializeToggles();
    LoadSelectedShip();
  }

  void InitializeToggles()
  {
    for (int i = 0; i < shipToggles.Length; i++)
    {
      int index = i;
      // The group is cleared so ToggleValueChanged and DeselectOtherToggles enforce the single
      // choice instead.
      shipToggles[i].group = null;
      // All start off, before the listener is added, so that a toggle that starts on does not
      // select and save its ship, and LoadSelectedShip's switch-on fires the change event.
      shipToggles[i].isOn = false;
      shipToggles[i].onValueChanged.AddListener(isOn => ToggleValueChanged(isOn, index));
    }
  }

  void ToggleValueChanged(bool isOn, int index)
  {
    if (isOn)
    {
      SelectShip(index);
    }
    else if (selectedShipIndex == index)
    {
      // Switching off the selected toggle is undone, so a click cannot leave no ship chosen.
      shipToggles[index].isOn = true;
    }
  }

  void LoadSelectedShip()
  {
    // Clamping keeps a stored index outside the toggle range from indexing past the array.
    selectedShipIndex = Mathf.Clamp(PlayerPrefs.GetInt("selectedShip", 0), 0, shipToggles.Length - 1);
    shipToggles[selectedShipIndex].isOn = true;
    UpdateShipImage(selectedShipIndex);
  }

  void SelectShip(int index)
  {
    selectedShipIndex = index;
    SaveSelectedShip();
    DeselectOtherToggles();
    UpdateShipImage(index);
  }

  void SaveSelectedShip()
  {
    PlayerPrefs.SetInt("selectedShip", selectedShipIndex);
    PlayerPrefs.Save();
  }

  void DeselectOtherToggles()
  {
    for (int i = 0; i < shipToggles.Length; i++)
    {
      if (i != selectedShipIndex)
      {
        shipToggles[i].isOn = false;
      }
    }
  }

  void Update()
  {
    CheckForUpgradeChanges();
  }

  void CheckForUpgradeChanges()
  {
    int totalUpgrades = CalculateTotalUpgrades();
    if (totalUpgrades != lastTotalUpgrades)
    {
      lastTotalUpgrades = totalUpgrades;
      UpdateShipImage(selectedShipIndex);
    }
  }

  void UpdateShipImage(int index)
  {
    if (index < shipSprites.Count)
    {
      // Every 12 upgrade levels step the sprite, capped at the last one, e.g. 30 levels gives
      // index 2; before the first Update lastTotalUpgrades is -1, and -1 / 12 is 0.
      int spriteIndex = Mathf.Min(lastTotalUpgrades / 12, shipSprites[index].shipSprites.Count - 1);
      PlayerPrefs.SetInt("selectedShipLevel", spriteIndex);
      shipDisplay.sprite = shipSprites[index].shipSprites[spriteIndex];
    }
  }

  int CalculateTotalUpgrades()
  {
    return PlayerPrefs.GetInt("shieldLevel", 0) +
           PlayerPrefs.GetInt("healthLevel", 0) +
           PlayerPrefs.GetInt("attackSpeedLevel", 0) +
           PlayerPrefs.GetInt("moveSpeedLevel", 0) +
           PlayerPrefs.GetInt("bulletsLevel", 0) +
           PlayerPrefs.GetInt("bulletDamageLevel", 0) +
           PlayerPrefs.GetInt("bulletSpeedLevel", 0) +
           PlayerPrefs.GetInt("bulletSizeLevel", 0) +
           PlayerPrefs.GetInt("shieldRegenRateLevel", 0) +
           PlayerPrefs.GetInt("shieldRegenTimerLevel", 0);
  }
}
