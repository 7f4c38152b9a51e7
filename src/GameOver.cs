using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// This class handles the game over screen.
/// </summary>
public class GameOver : MonoBehaviour
{
    /// <summary>
    /// Listeners receive the new game over state.
    /// </summary>
    public delegate void GameOverAction(bool isGameOver);

    public static event GameOverAction onGameOverChanged;

    /// <summary>
    /// The GameObject holding the game over canvas.
    /// </summary>
    [SerializeField]
    private GameObject gameOverScreen;

    /// <summary>
    /// The Button which takes us to the main menu.
    /// </summary>
    [SerializeField]
    private Button mainMenuButton;

    /// <summary>
    /// The GameOver instance to delete duplicate GameOver instances and retain a single instance.
    /// </summary>
    public static GameOver Instance { get; private set; }

    /// <summary>
    /// A boolean variable which is set if the game is over.
    /// </summary>
    public static bool IsGameOver { get; private set; }

    /// <summary>
    /// A duplicate is destroyed before it can hook its button or hide its screen. A new game's
    /// instance starts with the game not over.
    /// </summary>
    private void Awake()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }

        Instance = this;
        IsGameOver = false;
        gameOverScreen.SetActive(false);
        mainMenuButton.onClick.AddListener(GoToMainMenu);
    }

    public void TriggerGameOver()
    {
        // Both controllers are looked up by tag and must exist in the scene when the game ends.
        HighscoreController highscoreController = GameObject.FindWithTag("Highscore Controller").GetComponent<HighscoreController>();
        TimerController timerController = GameObject.FindWithTag("Timer Controller").GetComponent<TimerController>();
        IsGameOver = true;
        gameOverScreen.SetActive(true);
        // Time is frozen before the highscore is saved; the scale is restored only by going to the
        // main menu.
        Time.timeScale = 0;
        onGameOverChanged?.Invoke(IsGameOver);
        // The saved difficulty and upgrade flag come from the stored preferences, defaulting to
        // zero.
        highscoreController.SaveHighscore(timerController.TimeInSeconds, PlayerPrefs.GetInt("gameLevel", (int)LevelType.Normal), PlayerPrefs.GetInt("ignoreUpgrades", 0));
    }

    /// <summary>
    /// This function loads the main menu scene.
    /// </summary>
    public void GoToMainMenu()
    {
        // Time scale persists across scene loads, so it is reset before leaving the frozen game
        // over screen.
        Time.timeScale = 1.0f;
        SceneManager.LoadScene(0);
    }
}
