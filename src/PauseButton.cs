using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This class handles the pause button click events.
/// The button's image is swapped between the paused and in-game sprites.
/// </summary>
[RequireComponent(typeof(Image))]
public class PauseButton : MonoBehaviour
{
    /// <summary>
    /// A delegate function for the onPauseChanged event.
    /// </summary>
    /// <param name="paused">Boolean which indicates whether the game is paused.</param>
    public delegate void PauseAction(bool paused);

    /// <summary>
    /// Raised after the time scale and sprite have changed, with the new paused state.
    /// </summary>
    public static event PauseAction onPauseChanged;

    /// <summary>
    /// The Sprite to be set on the pause button image for when the game is paused.
    /// </summary>
    [SerializeField]
    private Sprite pausedSprite;

    /// <summary>
    /// The Sprite to be set on the pause button image for the in-game mode.
    /// </summary>
    [SerializeField]
    private Sprite inGameSprite;

    /// <summary>
    /// A flag to detect escape button pressing.
    /// </summary>
    [SerializeField]
    private bool detectEsc = true;

    /// <summary>
    /// The current Image for the pause button.
    /// </summary>
    private Image currentImage;

    /// <summary>
    /// The PauseButton instance to delete duplicate PauseButton instances and retain a single instance.
    /// </summary>
    public static PauseButton Instance { get; private set; }

    /// <summary>
    /// A boolean variable which is set if the game is paused.
    /// </summary>
    public static bool IsPaused { get; private set; }

    /// <summary>
    /// Only the first instance is kept; later ones destroy themselves.
    /// </summary>
    private void Awake()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }

        Instance = this;
        // A new game starts unpaused, also when the last one was left paused at game over.
        IsPaused = false;
        currentImage = GetComponent<Image>();
    }

    private void Update()
    {
        // Escape toggles both ways, so it also resumes a paused game.
        if (detectEsc && Input.GetKeyDown(KeyCode.Escape))
        {
            TogglePause();
        }
    }

    /// <summary>
    /// The function which is called when we click the Pause Button.
    /// </summary>
    public void TogglePause()
    {
        // The pause state is static and outlives a scene load; callers that leave the scene toggle
        // it back first.
        IsPaused = !IsPaused;
        // A time scale of zero stops scaled time, physics and scaled timers everywhere in the
        // game.
        Time.timeScale = IsPaused ? 0 : 1;
        currentImage.sprite = IsPaused ? pausedSprite : inGameSprite;
        onPauseChanged?.Invoke(IsPaused);
    }
}
