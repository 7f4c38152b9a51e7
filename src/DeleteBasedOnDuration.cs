using UnityEngine;

/// <summary>
/// This class destroys a GameObject after a particular time. It is used to delete objects such as explosions error free in case the animation component does not delete in a particular case.
/// </summary>
public class DeleteBasedOnDuration : MonoBehaviour
{
    /// <summary>
    /// The duration after which the GameObject will be destroyed.
    /// </summary>
    public float gameObjectDuration;

    private void Start()
    {
        // Runs even if the object's animation never removes it, so the object is removed after the
        // given seconds at the latest.
        Destroy(gameObject, gameObjectDuration);
    }
}
