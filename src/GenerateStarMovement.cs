using UnityEngine;

/// <summary>
/// This class generates the star and moving movement effect.
/// </summary>
public class GenerateStarMovement : MonoBehaviour
{
    /// <summary>
    /// The GameObject holding the background for the game.
    /// </summary>
    public GameObject backgroundPrefab;

    /// <summary>
    /// Speed at which to move the star prefab in a direction.
    /// </summary>
    public float prefabSpeed;

    /// <summary>
    /// The Camera component active on the current scene.
    /// </summary>
    private Camera mainCamera;

    /// <summary>
    /// The height of a single star prefab.
    /// </summary>
    private float backgroundHeight;

    /// <summary>
    /// The upper star prefab.
    /// </summary>
    private GameObject firstBackground;

    /// <summary>
    /// The lower star prefab over which we will place the firstBackground after it travels its height.
    /// </summary>
    private GameObject secondBackground;

    /// <summary>
    /// Places two copies of the background one screen height apart so one always covers the camera
    /// while the other waits above it.
    /// </summary>
    private void Start()
    {
        mainCamera = Camera.main;
        // An orthographic size is half the view height, so one background tile is exactly one
        // screen tall, e.g. size 5 gives a height of 10.
        backgroundHeight = mainCamera.orthographicSize * 2f;

        // The first tile starts at the camera's bottom edge and the second directly above it.
        float cameraBottomEdge = mainCamera.transform.position.y - mainCamera.orthographicSize;
        float cameraXPosition = mainCamera.transform.position.x;

        firstBackground = Instantiate(backgroundPrefab, new Vector3(cameraXPosition, cameraBottomEdge, 0f), Quaternion.identity);
        secondBackground = Instantiate(backgroundPrefab, new Vector3(cameraXPosition, cameraBottomEdge + backgroundHeight, 0f), Quaternion.identity);
    }


    /// <summary>
    /// Both tiles scroll down at the same speed; a tile that has fully left the view below is moved
    /// back on top of the other one.
    /// </summary>
    private void Update()
    {
        firstBackground.transform.Translate(Vector3.down * prefabSpeed * Time.deltaTime);
        secondBackground.transform.Translate(Vector3.down * prefabSpeed * Time.deltaTime);

        // We are going to set the prefab outside the upper part of the camera such that we have continuous flow.
        if (firstBackground.transform.position.y <= mainCamera.transform.position.y - backgroundHeight)
        {
            // Stacking on the other tile's current position keeps the seam closed even if the tile
            // overshot the threshold in a long frame.
            firstBackground.transform.position = new Vector3(firstBackground.transform.position.x, secondBackground.transform.position.y + backgroundHeight, 0f);
        }
        else if (secondBackground.transform.position.y <= mainCamera.transform.position.y - backgroundHeight)
        {
            // Only one tile is recycled per frame because of the else branch.
            secondBackground.transform.position = new Vector3(secondBackground.transform.position.x, firstBackground.transform.position.y + backgroundHeight, 0f);
        }
    }
}
