using UnityEngine;

/// <summary>
/// This class is used to display pause menu during general game pauses.
/// </summary>
public class PauseMenu : MonoBehaviour
{
    private GameObject pausePanel;

    private void Awake()
    {
        // A child named "Pause Panel" must exist, and it starts hidden.
        pausePanel = transform.Find("Pause Panel").gameObject;
        pausePanel.SetActive(false);
    }
    /// <summary>
    /// Subscribing only while enabled avoids calls into a disabled or destroyed menu.
    /// </summary>
    private void OnEnable()
    {
        PauseButton.onPauseChanged += OnPause;
    }

    private void OnDisable()
    {
        PauseButton.onPauseChanged -= OnPause;
    }

    /// <summary>
    /// Handles pause and resume events.
    /// </summary>
    /// <param name="isPaused">Value which indicates whether the game is paused.</param>
    private void OnPause(bool isPaused)
    {
        pausePanel.SetActive(isPaused);
    }

    /// <summary>
    /// The function which is called when we click the Resume Button of the Pause Menu.
    /// </summary>
    public void ResumeGame()
    {
        // Resuming goes through the button so the sprite, time scale and listeners stay in step.
        PauseButton.Instance.TogglePause();
    }
}
