using UnityEngine;

/// <summary>
/// This class handles the deletion of objects out of screen.
/// </summary>
public class DeleteOutOfScreen : MonoBehaviour
{
    /// <summary>
    /// If True, objects in the top of the screen will not be destroyed. Used for the ship.
    /// </summary>
    public bool ignoreTop;

    private void Update()
    {
        // Screen coordinates are in pixels with the origin at the bottom left.
        Vector3 objectPosition = Camera.main.WorldToScreenPoint(transform.position);

        // Destroy the object if it goes outside the screen boundaries
        bool shouldDestroy = objectPosition.x < 0 || objectPosition.x > Screen.width || (objectPosition.y + GetComponent<Renderer>().bounds.extents.y * Screen.height / Camera.main.orthographicSize) < 0;
        // The top check is skipped when ignoreTop is set; the sides and bottom are still checked.
        if (!ignoreTop)
        {
            // The renderer's half height is turned into pixels so the object must be fully off
            // screen before it is destroyed.
            shouldDestroy = shouldDestroy || (objectPosition.y - GetComponent<Renderer>().bounds.extents.y * Screen.height / Camera.main.orthographicSize) > Screen.height;
        }

        if (shouldDestroy)
        {
            Destroy(gameObject);
        }
    }
}
