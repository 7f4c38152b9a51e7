using UnityEngine;

/// <summary>
/// After spawning, moves the ship left and right, switching direction every moveSideInterval
/// seconds.
/// </summary>
public class AutoMoveHorizontal : MonoBehaviour
{
  private ShipAttributes shipAttributes;
  private SpawnStatus spawnStatus;
  private bool movingRight;
  private float leftBound;
  private float rightBound;

  public float moveSideInterval;
  private float moveSideTimer;


  void Start()
  {
    shipAttributes = GetComponent<ShipAttributes>();
    spawnStatus = GetComponent<SpawnStatus>();
    movingRight = true;

    Renderer shipRenderer = GetComponent<Renderer>();
    // Get ship size
    float shipSize = shipRenderer.bounds.size.x;

    // Calculate the view bounds taking the ship size in mind
    leftBound = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, Camera.main.nearClipPlane)).x + (shipSize / 2);
    rightBound = Camera.main.ViewportToWorldPoint(new Vector3(1, 0, Camera.main.nearClipPlane)).x - (shipSize / 2);
  }

  void Update()
  {
    if (spawnStatus.SpawnCompleted)
    {
      // Get Move Speed from ShipAttributes
      float moveSpeed = shipAttributes.MoveSpeed;

      // Calculate new position
      Vector3 newPosition = transform.position;

      // Horizontal movement
      moveSideTimer += Time.deltaTime;
      // The direction changes on time only; hitting a bound just clamps the ship there until the
      // timer switches direction.
      if (moveSideTimer >= moveSideInterval)
      {
        movingRight = !movingRight; // Alternate direction
        moveSideTimer = 0f;
      }

      if (movingRight)
      {
        newPosition.x += moveSpeed * Time.deltaTime; // Right
      }
      else
      {
        newPosition.x -= moveSpeed * Time.deltaTime; // Left
      }

      // Limit the position within the screen bounds, considering the ship's size
      newPosition.x = Mathf.Clamp(newPosition.x, leftBound, rightBound);

      // Apply the new position
      transform.position = newPosition;
    }
  }
}
