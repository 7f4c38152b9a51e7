using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Scrolls decorative objects down past the camera, spawning them at random delays and destroying
/// them once they are out of view.
/// </summary>
public class GenerateBackground : MonoBehaviour
{
  // Variables for random prefab spawning
  public GameObject[] randomPrefabs; // Array of random prefabs to spawn
  public float prefabSpeed;  // Scroll speed
  public float minSpawnDelay; // Min time between spawns
  public float maxSpawnDelay; // Max time between spawns

  private Camera mainCamera;
  private List<GameObject> spawnedRandomObjects; // List to track spawned random objects
  private float nextSpawnTime;                   // Timer for the next spawn

  void Start()
  {
    mainCamera = Camera.main;
    spawnedRandomObjects = new List<GameObject>();
    nextSpawnTime = Time.time + Random.Range(minSpawnDelay, maxSpawnDelay); // Initialize first spawn time with a random delay
  }

  void Update()
  {
    // Handle random prefab spawning
    if (Time.time > nextSpawnTime)
    {
      if (randomPrefabs.Length > 0)
      {
        GameObject randomPrefab = randomPrefabs[Random.Range(0, randomPrefabs.Length)]; // Select a random prefab from the array

        // Calculate random X position to spawn within the background width
        float cameraWidth = mainCamera.orthographicSize * mainCamera.aspect * 2;
        float randomX = Random.Range(mainCamera.transform.position.x - cameraWidth / 2, mainCamera.transform.position.x + cameraWidth / 2);
        // Spawning a full view height above the centre keeps new objects out of sight.
        float spawnY = mainCamera.transform.position.y + mainCamera.orthographicSize * 2; // Y position above the camera view

        // Instantiate the random prefab
        GameObject newRandomObj = Instantiate(randomPrefab, new Vector3(randomX, spawnY, 0), Quaternion.identity);

        // Apply random scaling
        float randomScale = Random.Range(1.5f, 2f); // Random scale between 1.5 and 2
        // The scale is taken from the prefab, so each object is 1.5 to 2 times its base size.
        Vector3 originalScale = randomPrefab.transform.localScale;
        Vector3 randomScaleVector = new Vector3(originalScale.x * randomScale, originalScale.y * randomScale, originalScale.z * randomScale);
        newRandomObj.transform.localScale = randomScaleVector;

        // Add the instantiated random prefab to the list for tracking
        spawnedRandomObjects.Add(newRandomObj);

        // Schedule the next spawn time with a random delay
        nextSpawnTime = Time.time + Random.Range(minSpawnDelay, maxSpawnDelay);
      }
    }

    // Handle moving spawned random objects
    for (int i = spawnedRandomObjects.Count - 1; i >= 0; i--)
    {
      GameObject obj = spawnedRandomObjects[i];
      obj.transform.Translate(Vector3.down * prefabSpeed * Time.deltaTime);

      // Destroy the object if it moves below the camera view
      if (obj.transform.position.y < mainCamera.transform.position.y - mainCamera.orthographicSize * 2)
      {
        Destroy(obj);
        spawnedRandomObjects.RemoveAt(i);
      }
    }
  }
}
