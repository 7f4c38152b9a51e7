using TMPro;
using UnityEngine;

/// <summary>
/// This class handles the Ship health and shield bars.
/// </summary>
public class ShipStatusController : MonoBehaviour
{
    /// <summary>
    /// ShipAttributes object containing the ship information.
    /// </summary>
    private ShipAttributes shipAttributes;
    /// <summary>
    /// The TextMeshProUGUI object which displays the health bar.
    /// </summary>
    public TextMeshProUGUI healthText;
    /// <summary>
    /// The TextMeshProUGUI object which displays the shield bar.
    /// </summary>
    public TextMeshProUGUI shieldText;

    // Update is called once per frame
    void Update()
    {
        // Nothing is shown until a ship has been assigned, and the text stops updating once the
        // ship is destroyed.
        if (shipAttributes != null)
        {
            UpdateHealth(shipAttributes.CurrentHealth, shipAttributes.MaxHealth);
            shieldText.text = ((int)shipAttributes.CurrentShield).ToString() + "/" + ((int)shipAttributes.MaxShield).ToString();
        }
    }

    /// <summary>
    /// This subroutine is used to update the health bar accordingly.
    /// </summary>
    /// <param name="currentHealth">The new current health of the ship.</param>
    /// <param name="maxHealth">The new max health of the ship.</param>
    public void UpdateHealth(float currentHealth, float maxHealth)
    {
        // Values are truncated toward zero, so 9.8 health shows as 9.
        healthText.text = ((int)currentHealth).ToString() + "/" + ((int)maxHealth).ToString();
    }

    /// <summary>
    /// This subroutine sets the ShipAttributes object with the new instance.
    /// </summary>
    /// <param name="shipAttributes">The ShipAttributes instance currently for the ship.</param>
    public void SetShipAttributes(ShipAttributes shipAttributes)
    {
        this.shipAttributes = shipAttributes;
    }
}
