using System.Collections;
using UnityEngine;

/// <summary>
/// This class handles the ship collisions when the ship collides with other objects.
/// </summary>
public class ShipCollision : MonoBehaviour
{
    /// <summary>
    /// The magnitude at which to push an object before coming to stop.
    /// </summary>
    private const float pushForce = 2f;

    /// <summary>
    /// The time span till we will push the ship.
    /// </summary>
    private const float pushDuration = 0.25f;

    /// <summary>
    /// The damage caused to each ship in case of a collision.
    /// </summary>
    private const int collisionDamage = 10;
    
    /// <summary>
    /// The CameraTremor object which initiates camera tremor.
    /// </summary>
    private CameraTremor cameraTremor;

    private void Start()
    {
        cameraTremor = FindObjectOfType<CameraTremor>();
    }

    /// <summary>
    /// This function triggers when a 2D collider with the rigidbody component touches another collider.
    /// </summary>
    /// <param name="collider2D">Another collidder object which collided with the trigger.</param>
    private void OnTriggerEnter2D(Collider2D collider2D)
    {
        // Check if the other object is a spaceship and exclude the same ship collision.
        ShipAttributes shipAttributes = collider2D.GetComponent<ShipAttributes>();
        // Only another ship counts; the ship's own collider is ignored.
        if (shipAttributes == null || shipAttributes == GetComponent<ShipAttributes>())
        {
            return;
        }
        // Exclude shield objects from experiencing same ship collision.
        else if (collider2D.gameObject.layer == LayerMask.NameToLayer("Shield"))
        {
            return;
        }

        // Both ships take the fixed 10 damage, and since each ship runs this handler, a
        // ship-to-ship hit applies it twice to each.
        GetComponent<ShipAttributes>().TakeDamage(collisionDamage);
        shipAttributes.TakeDamage(collisionDamage);
        // The ship is pushed away from the other object to separate them.
        StartCoroutine(PushRigidbody(
            GetComponent<Rigidbody2D>(), 
            -(collider2D.transform.position - transform.position).normalized,
            pushForce,
            pushDuration));
        StartCoroutine(cameraTremor.Shake());
    }

    /// <summary>
    /// Sets a push on the object such that we do not overlap the ships due to collision.
    /// </summary>
    /// <param name="rb">The rigidbody object on ship</param>
    /// <param name="pushDirection">The direction we are to push the ship</param>
    /// <param name="pushForce">The force at which to push away</param>
    /// <param name="pushDuration">The duration post which we will stop the ship</param>
    /// <returns></returns>
    IEnumerator PushRigidbody(Rigidbody2D rb, Vector2 pushDirection, float pushForce, float pushDuration)
    {
        // Detect Rigidbody is not null.
        if (rb != null && rb.bodyType == RigidbodyType2D.Dynamic)
        {
            // The push only moves dynamic bodies, at 2 units per second for 0.25 seconds, so about
            // 0.5 units in total.
            float timer = 0;
            while(timer < pushDuration)
            {
                // The direction is in world space, so the push is too, also for a rotated ship.
                rb.transform.Translate(pushDirection * pushForce * Time.deltaTime, Space.World);
                timer += Time.deltaTime;
                yield return null;
            }
        }
    }
}
