using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// This class is used to handle the Quit button within the Pause Menu.
/// </summary>
public class QuitMenu : MonoBehaviour
{
    /// <summary>
    /// The function which is called when we click the Quit Button of the Pause Menu.
    /// </summary>
    public void Quit()
    {
        // Unpausing first restores the time scale and the static paused flag before the menu scene
        // loads.
        PauseButton.Instance.TogglePause();
        SceneManager.LoadScene(0);
    }
}
