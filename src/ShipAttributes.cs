using UnityEngine;

/// <summary>
/// This class holds the attributes for a player's or enemy's spaceship.
/// </summary>
[System.Serializable]
public class ShipAttributes : MonoBehaviour
{
    /// <summary>
    /// The AudioClip for when the shield breaks.
    /// </summary>
    public AudioClip shieldBreakSound;

    /// <summary>
    /// The AudioSource object holding the shield break sound.
    /// </summary>
    private AudioSource shieldBreakAudioSource;

    /// <summary>
    /// The AudioClip for when the shield collides with another object.
    /// </summary>
    public AudioClip shieldCollisionSound;

    /// <summary>
    /// The AudioSource object holding the shield collision sound.
    /// </summary>
    private AudioSource shieldCollisionAudioSource;

    /// <summary>
    /// The AudioClip for when the ship is taking a hit.
    /// </summary>
    public AudioClip hitSound;
    
    /// <summary>
    /// The AudioSource object holding the shield hit sound.
    /// </summary>
    private AudioSource hitAudioSource;

    /// <summary>
    /// The current shield of the ship.
    /// </summary>
    [SerializeField]
    private float shipCurrentShield;

    /// <summary>
    /// The max shield of the ship.
    /// </summary>
    [SerializeField]
    private float shipMaxShield;

    /// <summary>
    /// The current health of the ship.
    /// </summary>
    [SerializeField]
    private float shipCurrentHealth;

    /// <summary>
    /// The max health of the ship.
    /// </summary>
    [SerializeField]
    private float shipMaxHealth;

    /// <summary>
    /// Speed for the attack.
    /// </summary>
    [SerializeField]
    private float shipAttackSpeed;

    /// <summary>
    /// Speed for motion in x and y directions.
    /// </summary>
    [SerializeField]
    private float shipMoveSpeed;

    /// <summary>
    /// Number of bullets at a given instance.
    /// </summary>
    [SerializeField]
    private int shipBullets;

    /// <summary>
    /// The rate of regeneration per second.
    /// </summary>
    [SerializeField]
    private float shieldRegenRate;

    /// <summary>
    /// The delay for shield regeneration.
    /// </summary>
    [SerializeField]
    private float shieldRegenTimer;

    /// <summary>
    /// The GameObject prefab for shooting prefab.
    /// </summary>
    [SerializeField]
    private GameObject bulletPrefab;

    /// <summary>
    /// The GameObject prefab for shield.
    /// </summary>
    [SerializeField]
    private GameObject shieldPrefab;

    /// <summary>
    /// The GameObject prefab for explosion.
    /// </summary>
    [SerializeField]
    private GameObject explosionPrefab;
    
    /// <summary>
    /// The object handling the camera tremor for shooting and hit.
    /// </summary>
    private CameraTremor cameraTremor;

    /// <summary>
    /// The regeneration timer for the shield.
    /// </summary>
    private float regenTimer;

    /// <summary>
    /// The boolean parameter to distinguish between enemy and player.
    /// </summary>
    public bool isEnemy = false;

    /// <summary>
    /// The scaling factor which will scale the ship health.
    /// </summary>
    private const float shipHealthScaleFactor = 1.075f;

    /// <summary>
    /// The scaling factor which will scale the ship attack speed.
    /// </summary>
    private const float shipAttackSpeedScaleFactor = 1.035f;

    #region Setters and Getters

    /// <summary>
    /// Get or set the current shield of the ship.
    /// </summary>
    public float CurrentShield
    {
        get { return shipCurrentShield; }
        set { shipCurrentShield = value; }
    }

    /// <summary>
    /// Get or set the max shield of the ship.
    /// </summary>
    public float MaxShield
    {
        get { return shipMaxShield; }
        set { shipMaxShield = value; }
    }

    /// <summary>
    /// Get or set the current health of the ship.
    /// </summary>
    public float CurrentHealth
    {
        get { return shipCurrentHealth; }
        set { shipCurrentHealth = value; }
    }

    /// <summary>
    /// Get or set the max health of the ship.
    /// </summary>
    public float MaxHealth
    {
        get { return shipMaxHealth; }
        set { shipMaxHealth = value; }
    }

    /// <summary>
    /// Get or set the attack speed.
    /// </summary>
    public float AttackSpeed
    {
        get { return shipAttackSpeed; }
        set { shipAttackSpeed = value; }
    }

    /// <summary>
    /// Get or set the movement speed.
    /// </summary>
    public float MoveSpeed
    {
        get { return shipMoveSpeed; }
        set { shipMoveSpeed = value; }
    }

    /// <summary>
    /// Get or set the attack bullets.
    /// </summary>
    public int Bullets
    {
        get { return shipBullets; }
        set { shipBullets = value; }
    }

    /// <summary>
    /// Get or set the shield regen rate.
    /// </summary>
    public float ShieldRegenRate
    {
        get { return shieldRegenRate; }
        set { shieldRegenRate = value; }
    }

    /// <summary>
    /// Sets or gets the shield regen timer.
    /// </summary>
    public float ShieldRegenTimer
    {
        get { return shieldRegenTimer; }
        set { shieldRegenTimer = value; }
    }

    /// <summary>
    /// Get or set the bulletPrefab.
    /// </summary>
    public GameObject BulletPrefab
    {
        get { return bulletPrefab; }
        set { bulletPrefab = value; }
    }

    /// <summary>
    /// Get or set the shieldPrefab.
    /// </summary>
    public GameObject ShieldPrefab
    {
        get { return shieldPrefab; }
        set { shieldPrefab = value; }
    }

    /// <summary>
    /// Get or set the explosionPrefab.
    /// </summary>
    public GameObject ExplosionPrefab
    {
        get { return explosionPrefab; }
        set { explosionPrefab = value; }
    }
    #endregion

    /// <summary>
    /// The function which is to initialize any parameters before running the game. 
    /// </summary>
    void Start()
    {
        // Only the player looks up the camera shake and the shield sounds; enemies play at most
        // the hit sound.
        if (!isEnemy)
        {
            cameraTremor = FindObjectOfType<CameraTremor>();
            GameObject shieldBreakAudioSourceObject = GameObject.Find("Shield Break Sound");
            if (shieldBreakAudioSourceObject != null)
            {
                shieldBreakAudioSource = shieldBreakAudioSourceObject.GetComponent<AudioSource>();
            }
            GameObject shieldCollisionAudioSourceObject = GameObject.Find("Shield Collision Sound");
            if (shieldCollisionAudioSourceObject != null)
            {
                shieldCollisionAudioSource = shieldCollisionAudioSourceObject.GetComponent<AudioSource>();
            }
        }
        // A missing "Hit Sound" object just leaves hits silent.
        GameObject hitAudioSourceObject = GameObject.Find("Hit Sound");
        if (hitAudioSourceObject != null)
        {
            hitAudioSource = hitAudioSourceObject.GetComponent<AudioSource>();
        }
    }

    /// <summary>
    /// The function. Regenerating shields.
    /// </summary>
    private void Update()
    {
        // Regeneration starts only after the shield has gone unhit for the delay, since each
        // shield hit resets the timer.
        if (shipCurrentShield < shipMaxShield)
        {
            regenTimer += Time.deltaTime;
            if (regenTimer >= shieldRegenTimer)
            {
                // Regeneration is per second, e.g. a rate of 5 restores 5 shield points every
                // second once the delay has passed.
                shipCurrentShield += shieldRegenRate * Time.deltaTime;
                shipCurrentShield = Mathf.Min(shipCurrentShield, shipMaxShield);
                // The shield visual is shown again as soon as any shield has come back.
                if (shipCurrentShield > 0 && !shieldPrefab.activeSelf)
                {
                    shieldPrefab.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// The function which scales the attributes of the shield based on a scale number.
    /// </summary>
    /// <param name="scaleNumber"></param>
    public void ScaleAttributes(int scaleNumber)
    {
        // Max health grows 7.5% per step up to 240, and the ship is healed to full.
        shipMaxHealth = Mathf.Min(shipMaxHealth * Mathf.Pow(shipHealthScaleFactor, scaleNumber), 240);
        shipCurrentHealth = shipMaxHealth;
        // Attack speed grows 3.5% per step up to 5 shots per second.
        shipAttackSpeed = Mathf.Min(shipAttackSpeed * Mathf.Pow(shipAttackSpeedScaleFactor, scaleNumber), 5);
    }

    /// <summary>
    /// A function used to handle damage taken by a ship.
    /// </summary>
    /// <param name="incomingDamage">The damage to be incoming on the ship.</param>
    public void TakeDamage(float incomingDamage)
    {
        // Only the player ship shakes the camera.
        if (!isEnemy)
        {
            StartCoroutine(cameraTremor.Shake());
        }

        if (hitSound != null && hitAudioSource != null)
        {
            hitAudioSource.PlayOneShot(hitSound);
        }
        // Check if the ship has a shield
        if (shipCurrentShield > 0)
        {
            if (shieldCollisionSound != null && shieldCollisionAudioSource != null)
            {
                shieldCollisionAudioSource.PlayOneShot(shieldCollisionSound);
            }
            // The shield absorbs as much as it holds and only the rest reaches health, e.g. 25
            // damage on 10 shield leaves 15 for health.
            float damageToShield = Mathf.Min(incomingDamage, shipCurrentShield);
            shipCurrentShield -= damageToShield;
            incomingDamage -= damageToShield;

            // Check if the shield is depleted
            if (shipCurrentShield <= 0)
            {
                if (shieldBreakSound != null && shieldBreakAudioSource != null)
                {
                    shieldBreakAudioSource.PlayOneShot(shieldBreakSound);
                }
                // The shield visual is hidden when the shield is empty until regeneration restores
                // it.
                shieldPrefab.SetActive(false);
            }

            // Reset regenTimer when hit
            regenTimer = 0;
        }

        // Apply rest of the damage to the ship's health; a ship already at zero awaiting its
        // destroy, e.g. hit by two bullets in one frame, does not die twice.
        if (incomingDamage > 0 && shipCurrentHealth > 0)
        {
            shipCurrentHealth -= incomingDamage;
            if (shipCurrentHealth <= 0)
            {
                // Health is clamped at zero so the display never shows a negative value.
                shipCurrentHealth = 0;
                Instantiate(explosionPrefab, transform.position, Quaternion.identity);
                if (!isEnemy)
                {
                    // Only the player's death reaches the health display, through the tagged ship
                    // status controller that must exist in the scene.
                    GameObject.FindWithTag("Ship Status Controller").GetComponent<ShipStatusController>().UpdateHealth(shipCurrentHealth, shipMaxHealth);
                    // Game over is started before the ship object is destroyed, and runs on the
                    // handler that survives scene loads.
                    GameOverHandler.Instance.InitiateGameOver();
                }
                Destroy(gameObject);
            }
        }
    }
}
