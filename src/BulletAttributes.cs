using UnityEngine;

/// <summary>
/// This class holds the attributes for a bullet.
/// </summary>
[System.Serializable]
public class BulletAttributes : MonoBehaviour
{
    /// <summary>
    /// The current health of the bullet.
    /// </summary>
    [SerializeField]
    private float bulletHealth;

    /// <summary>
    /// The damage of the bullet.
    /// </summary>
    [SerializeField]
    private float bulletDamage;

    /// <summary>
    /// The speed of the bullet.
    /// </summary>
    [SerializeField]
    private float bulletSpeed;

    /// <summary>
    /// The scale of the bullet.
    /// </summary>
    [SerializeField]
    private Vector2 bulletSize;

    /// <summary>
    /// The GameObject which holds the explosion prefab for the bullet.
    /// </summary>
    [SerializeField]
    private GameObject explosionPrefab;

    /// <summary>
    /// The scaling factor which will scale the damage on impact.
    /// </summary>
    private const float bulletDamageScaleFactor = 1.075f;

    /// <summary>
    /// The scaling factor which will scale the bullet speed.
    /// </summary>
    private const float bulletSpeedScaleFactor = 1.035f;

    /// <summary>
    /// The scaling factor which will scale the bullet size.
    /// </summary>
    private const float bulletSizeScaleFactor = 1.035f;

    #region Getters and Setters

    /// <summary>
    /// Get or set the health of the bullet.
    /// </summary>
    public float Health
    {
        get { return bulletHealth; }
        set { bulletHealth = value; }
    }

    /// <summary>
    /// Get or set the damage of the bullet.
    /// </summary>
    public float Damage
    {
        get { return bulletDamage; }
        set { bulletDamage = value; }
    }

    /// <summary>
    /// Get or set the speed of the bullet.
    /// </summary>
    public float Speed
    {
        get { return bulletSpeed; }
        set { bulletSpeed = value; }
    }

    /// <summary>
    /// Get or set the size of the bullet.
    /// </summary>
    public Vector2 Size
    {
        get { return bulletSize; }
        set { bulletSize = value; }
    }

    /// <summary>
    /// Get or set the explosion prefab.
    /// </summary>
    public GameObject ExplosionPrefab
    {
        get { return explosionPrefab; }
        set { explosionPrefab = value; }
    }
    #endregion

    /// <summary>
    /// The function which scales the attributes of the bullet based on a scale number.
    /// </summary>
    /// <param name="scaleNumber"></param>
    public void ScaleAttributes(int scaleNumber)
    {
        // Health grows by 7.5% per scale step and is capped at 35, e.g. 10 at step 4 gives about
        // 13.35.
        bulletHealth = Mathf.Min(bulletHealth * Mathf.Pow(bulletDamageScaleFactor, scaleNumber), 35);
        // Damage is always set equal to the scaled health, so the damage field's prior value is
        // discarded here.
        bulletDamage = bulletHealth;
        // Speed grows by 3.5% per step up to 5, and size by 3.5% per step up to 2 wide and 3.5
        // tall.
        bulletSpeed = Mathf.Min(bulletSpeed * Mathf.Pow(bulletSpeedScaleFactor, scaleNumber), 5);
        bulletSize = new Vector2(Mathf.Min(bulletSize.x * Mathf.Pow(bulletSizeScaleFactor, scaleNumber), 2), Mathf.Min(bulletSize.y * Mathf.Pow(bulletSizeScaleFactor, scaleNumber), 3.5f));
    }

    /// <summary>
    /// The function which is called when taking damage.
    /// </summary>
    /// <param name="incomingDamage"></param>
    public void TakeDamage(float incomingDamage)
    {
        // A bullet hit by another bullet loses health equal to that bullet's damage; at zero or
        // below it explodes and is removed.
        bulletHealth -= incomingDamage;
        if (bulletHealth <= 0)
        {
            Instantiate(explosionPrefab, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
    }
}
