using System.Collections;
using UnityEngine;

/// <summary>
/// This class handles the game over event such that the game does not end immediately and has a start-over duration.
/// </summary>
public class GameOverHandler : MonoBehaviour
{
    /// <summary>
    /// The GameOverHandler instance to delete duplicate GameOverHandler instances and retain a single instance.
    /// </summary>
    public static GameOverHandler Instance { get; private set; }

    /// <summary>
    /// The first instance survives scene loads; any later one destroys itself so only one exists.
    /// </summary>
    private void Awake()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }

        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void InitiateGameOver()
    {
        StartCoroutine(GameOverCoroutine());
    }

    /// <summary>
    /// The one second wait uses scaled time, so it stalls while the game is paused.
    /// </summary>
    private IEnumerator GameOverCoroutine()
    {
        yield return new WaitForSeconds(1);
        GameOver.Instance.TriggerGameOver();
    }
}
