using UnityEngine;

/// <summary>
/// After spawning, steps the ship down on and off in turns and sends it downward for good once it
/// nears the bottom.
/// </summary>
public class AutoMoveVertical : MonoBehaviour
{
  private ShipAttributes shipAttributes;
  private SpawnStatus spawnStatus;
  public float moveDownInterval;

  private float moveDownTimer;
  private bool movingDown;
  private bool exitingScreen;

  void Start()
  {
    shipAttributes = GetComponent<ShipAttributes>();
    spawnStatus = GetComponent<SpawnStatus>();
  }

  void Update()
  {
    if (spawnStatus.SpawnCompleted)
    {
      // Get Move Speed from ShipAttributes
      float moveSpeed = shipAttributes.MoveSpeed;

      // Calculate new position; it moves along z, which does not shift a ship in a 2D view.
      Vector3 newPosition = transform.position + Vector3.forward * moveSpeed * Time.deltaTime;
      transform.position = newPosition;

      moveDownTimer += Time.deltaTime;
      // Once the ship is exiting, the timer no longer toggles, so it keeps descending.
      if (moveDownTimer >= moveDownInterval && !exitingScreen)
      {
        movingDown = !movingDown; // Alternate direction
        moveDownTimer = 0f;
      }

      if (movingDown || exitingScreen)
      {
        newPosition = transform.position + Vector3.down * moveSpeed * Time.deltaTime;
        transform.position = newPosition;
      }

      Vector3 screenRelPoint = Camera.main.WorldToScreenPoint(transform.position);

      // Track when it is starting to exit the screen
      if (screenRelPoint.y < Screen.height * 0.15f)
      {
        exitingScreen = true;
        movingDown = true;
      }
    }
  }
}
