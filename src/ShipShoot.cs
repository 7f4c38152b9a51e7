using UnityEngine;

/// <summary>
/// This class initiates the ship shoot GameObject.
/// </summary>
public class ShipShoot : MonoBehaviour
{
    /// <summary>
    /// The ShipAttributes object which holds the ship attributes.
    /// </summary>
    private ShipAttributes shipAttributes;

    /// <summary>
    /// A timer which records the last shot of the object.
    /// </summary>
    private float fireTimer;

    /// <summary>
    /// The bullet damage for each upgrade level.
    /// </summary>
    private int[] bulletDamageLevels = { 10, 12, 14, 16, 18, 20, 22, 24, 26, 28, 30 };

    /// <summary>
    /// The bullet speed for each upgrade level.
    /// </summary>
    private float[] bulletSpeedLevels = { 2.0f, 2.2f, 2.4f, 2.6f, 2.8f, 3.0f, 3.2f, 3.4f, 3.6f, 3.8f, 4.0f };

    /// <summary>
    /// The bullet size for each upgrade level.
    /// </summary>
    private float[] bulletSizeLevels = { 1.0f, 1.1f, 1.2f, 1.3f, 1.4f, 1.5f, 1.6f, 1.7f, 1.8f, 1.9f, 2.0f };

    /// <summary>
    /// The firePoint of the spaceship.
    /// </summary>
    public Transform firePoint;

    /// <summary>
    /// The factor by which we wish to space the bullets accross.
    /// </summary>
    public float spacingFactor;

    /// <summary>
    /// The height offset for starting point of the space ship.
    /// </summary>
    public float offsetY;

    private void Start()
    {
        shipAttributes = GetComponent<ShipAttributes>();
    }

    private void Update()
    {
        fireTimer += Time.deltaTime;
        // One volley fires every 1 / AttackSpeed seconds while Space is held, e.g. attack speed 4
        // gives one volley each 0.25 seconds.
        if (Input.GetKey(KeyCode.Space) && fireTimer >= 1 / shipAttributes.AttackSpeed)
        {
            for (int i = 0; i < shipAttributes.Bullets; i++)
            {
                // Bullets are spread sideways and centred on the fire point, e.g. 3 bullets sit at
                // -1, 0 and 1 times the spacing.
                Vector3 bulletPosition = firePoint.position + Vector3.Cross(firePoint.up, Vector3.forward) * (i - (shipAttributes.Bullets - 1) / 2.0f) * spacingFactor;
                bulletPosition.y += offsetY;
                GameObject bullet = Instantiate(shipAttributes.BulletPrefab, bulletPosition, firePoint.rotation);

                // Check if bullet has BulletAttributes
                BulletAttributes bulletAttributes = bullet.GetComponent<BulletAttributes>();
                // Upgrade levels index the tables directly, so a stored level must lie between 0
                // and 10.
                if (PlayerPrefs.GetInt("ignoreUpgrades", 0) == 0 && bulletAttributes != null)
                {
                    // The bullet's health is set to its damage, so it loses against an enemy
                    // bullet of equal damage exactly when both collide.
                    bulletAttributes.Health = bulletDamageLevels[PlayerPrefs.GetInt("bulletDamageLevel", 0)];
                    bulletAttributes.Damage = bulletDamageLevels[PlayerPrefs.GetInt("bulletDamageLevel", 0)];
                    bulletAttributes.Speed = bulletSpeedLevels[PlayerPrefs.GetInt("bulletSpeedLevel", 0)];
                    float bulletSize = bulletSizeLevels[PlayerPrefs.GetInt("bulletSizeLevel", 0)];
                    bulletAttributes.Size = new Vector2(bulletSize, bulletSize);
                }
                // Scale is applied from the bullet's attributes with or without upgrades.
                bullet.transform.localScale = new Vector3(bulletAttributes.Size.x, bulletAttributes.Size.y, 1);
                // Apply bullet speed
                bullet.GetComponent<Rigidbody2D>().velocity = transform.up * bulletAttributes.Speed;
            }
            // The timer resets to zero rather than subtracting the interval, so any leftover time
            // is dropped.
            fireTimer = 0;
        }
    }
}
