using UnityEngine;

/// <summary>
/// Moves a newly spawned ship down until it is fully on screen, then marks the spawn done.
/// </summary>
public class AutoMoveAfterSpawn : MonoBehaviour
{
  private SpawnStatus spawnStatus;
  private Renderer shipRenderer;

  // Start is called before the first frame update
  private void Start()
  {
    spawnStatus = GetComponent<SpawnStatus>();
    shipRenderer = GetComponent<Renderer>();
  }

  // Update is called once per frame
  private void Update()
  {
    if (!spawnStatus.SpawnCompleted)
    {
      // Move the ship downward
      transform.position += 1f * Time.deltaTime * Vector3.down;

      // Check if the ship is fully visible in the camera
      if (Camera.main.WorldToViewportPoint(shipRenderer.bounds.max).y <= 1)
      {
        spawnStatus.SpawnCompleted = true;
      }
    }
  }
}
