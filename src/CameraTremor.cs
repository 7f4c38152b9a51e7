using System.Collections;
using UnityEngine;

/// <summary>
/// This class handles the camera tremor when shooting or taking hit from an object.
/// </summary>
public class CameraTremor : MonoBehaviour
{
    /// <summary>
    /// The constant which describes the duration of the tremor.
    /// </summary>
    private const float tremorDuration = 0.2f;

    /// <summary>
    /// The constant which describes the magnitude of the tremor.
    /// </summary>
    private const float tremorMagnitude = 0.15f;

    /// <summary>
    /// Jitters the camera around the origin of its parent for 0.2 seconds, then restores the
    /// starting local position.
    /// </summary>
    public IEnumerator Shake()
    {
        Vector3 originalPos = transform.localPosition;

        float timeElapsed = 0.0f;
        while (timeElapsed < tremorDuration)
        {
            // Offsets are absolute, not added to the original position, so the camera is expected
            // to sit at a local x and y of zero.
            transform.localPosition = new Vector3
            (
                Random.Range(-1f, 1f) * tremorMagnitude,
                Random.Range(-1f, 1f) * tremorMagnitude,
                originalPos.z
            );

            // Scaled delta time is used, so with a time scale of zero the shake never finishes
            // until time resumes.
            timeElapsed += Time.deltaTime;

            yield return null;
        }
        transform.localPosition = originalPos;
    }
}
