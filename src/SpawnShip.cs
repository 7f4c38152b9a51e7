/*
 * Spawns the player's chosen ship when the scene starts and applies saved upgrade levels to it.
 * Ship type and level come from PlayerPrefs and pick a prefab from the nested list. Each upgrade
 * level is then used as an index into the matching table below. The resulting attributes component
 * is handed to the scene's status controller.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpawnShip : MonoBehaviour
{
    public List<ShipPrefabs> shipPrefabs; // Reference to the List of Prefabs
    /// <summary>
    /// Each table maps an upgrade level to a value, so the stored levels must stay inside its
    /// bounds: 0 to 10 for these, 0 to 3 for bullets.
    /// </summary>
    private int[] healthLevels = { 100, 105, 110, 115, 120, 125, 130, 135, 140, 145, 150 };
    private int[] shieldLevels = { 20, 25, 30, 35, 40, 45, 50, 55, 60, 65, 70 };
    /// <summary>
    /// Unlike the other tables, this one falls as the level rises, from 30 at level 0 to 20 at
    /// level 10.
    /// </summary>
    private int[] shieldRegenTimerLevels = { 30, 29, 28, 27, 26, 25, 24, 23, 22, 21, 20 };
    private float[] shieldRegenRateLevels = { 2f, 2.2f, 2.4f, 2.6f, 2.8f, 3f, 3.2f, 3.4f, 3.6f, 3.8f, 4f };
    private float[] attackSpeedLevels = { 2f, 2.2f, 2.4f, 2.6f, 2.8f, 3.0f, 3.2f, 3.4f, 3.6f, 3.8f, 4.0f };
    private float[] movementSpeedLevels = { 2f, 2.2f, 2.4f, 2.6f, 2.8f, 3.0f, 3.2f, 3.4f, 3.6f, 3.8f, 4.0f };
    private int[] bulletLevels = { 1, 2, 3, 4 };

    void Start()
    {
        // The outer index is the ship type and the inner one is that ship's prefab for the stored
        // level; both default to 0 when unset.
        GameObject newShip = Instantiate(shipPrefabs[PlayerPrefs.GetInt("selectedShip", 0)].shipPrefabs[PlayerPrefs.GetInt("selectedShipLevel", 0)], new Vector3(0, 0, 0), Quaternion.identity); // Spawn the ship
        ShipAttributes shipAttributes = newShip.GetComponent<ShipAttributes>();
        // A nonzero "ignoreUpgrades" keeps the prefab's own values. Otherwise, for example,
        // healthLevel 3 gives 115, which becomes both current and max health.
        if (PlayerPrefs.GetInt("ignoreUpgrades", 0) == 0 && shipAttributes != null)
        {
            shipAttributes.CurrentHealth = healthLevels[PlayerPrefs.GetInt("healthLevel", 0)];
            shipAttributes.MaxHealth = healthLevels[PlayerPrefs.GetInt("healthLevel", 0)];

            shipAttributes.CurrentShield = shieldLevels[PlayerPrefs.GetInt("shieldLevel", 0)];
            shipAttributes.MaxShield = shieldLevels[PlayerPrefs.GetInt("shieldLevel", 0)];
            shipAttributes.ShieldRegenTimer = shieldRegenTimerLevels[PlayerPrefs.GetInt("shieldRegenTimerLevel", 0)];
            shipAttributes.ShieldRegenRate = shieldRegenRateLevels[PlayerPrefs.GetInt("shieldRegenRateLevel", 0)];
            shipAttributes.AttackSpeed = attackSpeedLevels[PlayerPrefs.GetInt("attackSpeedLevel", 0)];
            shipAttributes.MoveSpeed = movementSpeedLevels[PlayerPrefs.GetInt("moveSpeedLevel", 0)];
            shipAttributes.Bullets = bulletLevels[PlayerPrefs.GetInt("bulletsLevel", 0)];
        }
        // This runs even when upgrades were skipped, so the controller still receives the ship's
        // attributes.
        ShipStatusController shipStatusController = FindObjectOfType<ShipStatusController>();
        if (shipStatusController != null)
        {
            shipStatusController.SetShipAttributes(shipAttributes);
        }
    }


}
