using UnityEngine;

/// <summary>
/// Spawns random enemies just above the view, with shorter and stronger spawns on Hard.
/// </summary>
public class SpawnEnemies : MonoBehaviour
{
  public GameObject[] enemiesPrefabs; // Array of enemy prefabs
  /// <summary>
  /// Each spawn divides the interval bounds by this factor.
  /// </summary>
  private float spawnScaleFactor = 1.025f;  // Scaling speed
  private float spawnInterval; // Interval between consecutive spawns
  /// <summary>
  /// spawnInterval starts at 0, so the first enemy appears on the first frame.
  /// </summary>
  private float spawnTimer; // Timer to control the intervals between spawns
  private TimerController timerController;  // Reference to the TimerController script

  private bool isSpawningActive;

  private int minSpawnInterval;
  private int maxSpawnInterval;
  private int timeToScale;

  private int gameLevel;

  void Start()
  {
    // Set spawn variables based on level
    gameLevel = PlayerPrefs.GetInt("gameLevel", (int)LevelType.Normal);
    // Normal steps up every 25 s, spawning every 10-20 s; Hard steps up every 10 s, spawning every
    // 5-15 s.
    timeToScale = (gameLevel == (int)LevelType.Normal) ? 25 : 10; // Seconds needed to make changes that increase the difficulty
    minSpawnInterval = (gameLevel == (int)LevelType.Normal) ? 10 : 5; // Minimum time between spawns
    maxSpawnInterval = (gameLevel == (int)LevelType.Normal) ? 20 : 15; // Maximum time between spawns

    isSpawningActive = true;
    timerController = FindObjectOfType<TimerController>();
  }

  void Update()
  {
    if (isSpawningActive)
    {
      spawnTimer += Time.deltaTime;

      if (spawnTimer >= spawnInterval)
      {
        GameObject randomEnemyPrefab = enemiesPrefabs[Random.Range(0, enemiesPrefabs.Length)];

        // Calculate enemy size
        Renderer enemyRenderer = randomEnemyPrefab.GetComponent<Renderer>();
        float enemySize = enemyRenderer.bounds.size.x;

        // Generate a random position for the enemy within the camera's viewport taking the ship size in mind
        float randomX = Random.Range(Camera.main.ViewportToWorldPoint(new Vector3(0, 0, 10)).x + (enemySize / 2), Camera.main.ViewportToWorldPoint(new Vector3(1, 0, 10)).x - (enemySize / 2));
        // Viewport y 1.1 puts the spawn just above the top edge, so AutoMoveAfterSpawn brings it
        // in.
        Vector3 spawnPosition = new Vector3(randomX, Camera.main.ViewportToWorldPoint(new Vector3(0, 1.1f, 10)).y, 0);

        // Create the enemy instance at the random position above the camera
        ShipAttributes newEnemy = Instantiate(randomEnemyPrefab, spawnPosition, Quaternion.identity).GetComponent<ShipAttributes>();

        if (newEnemy != null && timerController != null)
        {
          // Call ScaleAttributes periodically based on TimeInSeconds
          int timeScalingFactor = Mathf.FloorToInt(timerController.TimeInSeconds / timeToScale);
          // Reduce spawn intervals down to one second while keeping maxSpawnInterval above
          // minSpawnInterval
          minSpawnInterval = Mathf.Max(1, (int)(minSpawnInterval / spawnScaleFactor));
          maxSpawnInterval = Mathf.Max(minSpawnInterval + 1, (int)(maxSpawnInterval / spawnScaleFactor));
          newEnemy.ScaleAttributes(timeScalingFactor);
        }

        // Random.Range with ints excludes the maximum, so the result runs from min to max minus 1
        // seconds.
        spawnInterval = Random.Range(minSpawnInterval, maxSpawnInterval);
        spawnTimer = 0f;
      }
    }
  }

  // Function to enable/disable the spawn process
  public void SetSpawningActive(bool isActive)
  {
    isSpawningActive = isActive;
  }
}
