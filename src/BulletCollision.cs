using UnityEngine;

/// <summary>
/// This class handles the bullet collision with other objects.
/// </summary>
public class BulletCollision : MonoBehaviour
{
    /// <summary>
    /// AudioClip for when the bullet collides with the shield.
    /// </summary>
    public AudioClip shieldCollisionSound;

    /// <summary>
    /// AudioSource object holding the shield collison audio clip.
    /// </summary>
    private AudioSource shieldCollisionAudioSource;

    /// <summary>
    /// The shared audio source is optional; without it the shield collision sound is simply not
    /// played.
    /// </summary>
    private void Start()
    {
        GameObject shieldCollisionAudioSourceObject = GameObject.Find("Shield Collision Sound");
        if (shieldCollisionAudioSourceObject != null)
        {
            shieldCollisionAudioSource = shieldCollisionAudioSourceObject.GetComponent<AudioSource>();
        }
    }

    /// <summary>
    /// This function triggers when a 2D collider with the rigidbody component touches another collider.
    /// </summary>
    /// <param name="collider2D">Another collidder object which collided with the trigger.</param>
    private void OnTriggerEnter2D(Collider2D collider2D)
    {
        // Bullet damage already handled when colliding with itself previously. Thus, return without handling anything.
        // Also, make sure we don't hit the bullets when we are shooting.
        if (gameObject.layer == collider2D.gameObject.layer)
        {
            // Same layer means a friendly bullet or the ship's own side, so nothing is damaged.
            return;
        }

        BulletAttributes bulletInfo = GetComponent<BulletAttributes>();
        BulletAttributes collidedBulletInfo = collider2D.GetComponent<BulletAttributes>();
        // Bullet against bullet: each side runs this handler and damages only itself, so both take
        // damage exactly once.
        if (collidedBulletInfo != null)
        {
            if (shieldCollisionSound != null && shieldCollisionAudioSource != null)
            {
                shieldCollisionAudioSource.PlayOneShot(shieldCollisionSound);
            }
            bulletInfo.TakeDamage(collidedBulletInfo.Damage);
            return;
        }
        else if (collider2D.gameObject.layer == LayerMask.NameToLayer("Shield") && gameObject.layer != LayerMask.NameToLayer("Ship"))
        {
            HandleCollision(collider2D, bulletInfo, collider2D.GetComponentInParent<ShipAttributes>());
        }
        else
        {
            HandleCollision(collider2D, bulletInfo, collider2D.GetComponent<ShipAttributes>());
        }
    }

    /// <summary>
    /// Subroutine for handling damage or collisions with different objects.
    /// </summary>
    /// <param name="collider2D"></param>
    /// <param name="bulletAttributes"></param>
    /// <param name="shipAttributes"></param>
    private void HandleCollision(Collider2D collider2D, BulletAttributes bulletAttributes, ShipAttributes shipAttributes)
    {
        // A collider without ship attributes is ignored and the bullet keeps flying.
        if (shipAttributes != null)
        {
            shipAttributes.TakeDamage(bulletAttributes.Damage);
            Instantiate(bulletAttributes.ExplosionPrefab, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
    }
}
