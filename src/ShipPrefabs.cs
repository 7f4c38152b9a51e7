using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This class initiates all the various ship prefabs which the player can choose from.
/// </summary>
[System.Serializable]
public class ShipPrefabs : MonoBehaviour
{
    /// <summary>
    /// List of differnt spaceship prefabs.
    /// </summary>
    public List<GameObject> shipPrefabs = new List<GameObject>();
}
