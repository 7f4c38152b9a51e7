/*
 * Holds a serialized flag recording whether a spawn has finished.
 */
using UnityEngine;

[System.Serializable]
public class SpawnStatus : MonoBehaviour
{
  [SerializeField] private bool spawnCompleted;

  public bool SpawnCompleted { get => spawnCompleted; set => spawnCompleted = value; }
}
