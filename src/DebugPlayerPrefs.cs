/*
 * Writes every Inspector-set field into PlayerPrefs on Start, overwriting saved points, upgrade
 * levels and ship choice, and resets the highscore store to an empty JSON object.
 */
using UnityEngine;

public class DebugPlayerPrefs : MonoBehaviour
{
    // Define the number of available points
    public int availablePoints;
    public int shieldLevel;
    public int shieldRegenDelayLevel;
    public int shieldRegenRateLevel;
    public int healthLevel;
    public int attackSpeedLevel;
    public int moveSpeedLevel;
    public int bulletsLevel;
    public int bulletDamageLevel;
    public int bulletSpeedLevel;
    public int bulletSizeLevel;
    public int selectedShip;
    public int shipPrefabLevel;

    // Called before the first frame update
    void Start()
    {
        PlayerPrefs.SetInt("availablePoints", availablePoints);
        PlayerPrefs.SetInt("shieldLevel", shieldLevel);
        // The regen delay field is stored under the shieldRegenTimerLevel key, which ShipToggle
        // reads when totalling upgrades.
        PlayerPrefs.SetInt("shieldRegenTimerLevel", shieldRegenDelayLevel);
        PlayerPrefs.SetInt("shieldRegenRateLevel", shieldRegenRateLevel);
        PlayerPrefs.SetInt("healthLevel", healthLevel);
        PlayerPrefs.SetInt("attackSpeedLevel", attackSpeedLevel);
        PlayerPrefs.SetInt("moveSpeedLevel", moveSpeedLevel);
        PlayerPrefs.SetInt("bulletsLevel", bulletsLevel);
        PlayerPrefs.SetInt("bulletDamageLevel", bulletDamageLevel);
        PlayerPrefs.SetInt("bulletSpeedLevel", bulletSpeedLevel);
        PlayerPrefs.SetInt("bulletSizeLevel", bulletSizeLevel);
        PlayerPrefs.SetInt("selectedShip", selectedShip);
        // shipPrefabLevel goes to selectedShipLevel, the key ShipToggle also writes as its sprite
        // index.
        PlayerPrefs.SetInt("selectedShipLevel", shipPrefabLevel);

        // All highscores
        PlayerPrefs.SetString("gameScore", "{}");
    }
}
