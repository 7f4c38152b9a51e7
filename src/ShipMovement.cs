using UnityEngine;

/// <summary>
/// This class handles the movement for the spaceship.
/// </summary>
public class ShipMovement : MonoBehaviour
{
    /// <summary>
    /// The move speed of the ship.
    /// </summary>
    private float moveSpeed;

    /// <summary>
    /// The limits of the spaceship which is the screen.
    /// </summary>
    private Vector2 screenBounds;

    /// <summary>
    /// Object Width.
    /// </summary>
    private float objectWidth;

    /// <summary>
    /// Object Height.
    /// </summary>
    private float objectHeight;

    private void Start()
    {
        // Move speed is read once, so later changes to the attribute do not affect movement.
        moveSpeed = GetComponent<ShipAttributes>().MoveSpeed;
        // The top right corner in world space; the bounds assume the camera is centred on the
        // origin, with the left and bottom edges mirrored.
        screenBounds = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, Camera.main.transform.position.z));
        // Half the sprite size keeps the whole sprite inside the screen when clamping.
        objectWidth = transform.GetComponent<SpriteRenderer>().bounds.extents.x;
        objectHeight = transform.GetComponent<SpriteRenderer>().bounds.extents.y;
    }

    private void Update()
    {
        Vector3 movementDelta = new Vector3(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"), 0.0f);
        transform.Translate(movementDelta * moveSpeed * Time.deltaTime);
        Vector3 viewPos = transform.position;
        viewPos.x = Mathf.Clamp(viewPos.x, screenBounds.x * -1 + objectWidth, screenBounds.x - objectWidth);
        viewPos.y = Mathf.Clamp(viewPos.y, screenBounds.y * -1 + objectHeight, screenBounds.y - objectHeight);
        transform.position = viewPos;
    }
}
