using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;

/// <summary>
/// Lists the five longest survival times read from the "gameScore" JSON in PlayerPrefs.
/// </summary>
public class HighscoreShow : MonoBehaviour
{
  public TextMeshProUGUI highscoreText; // Text component to display highscores

  void Start()
  {
    DisplayHighscores();
  }

  void DisplayHighscores()
  {
    // Load highscores from PlayerPrefs
    List<HighscoreController.HighscoreData> highscores = LoadHighscores()
        .Where(h => h != null) // Remove null entries
        .ToList();

    // Covers both a missing list and a list holding only null entries.
    if (highscores.Count == 0)
    {
      highscoreText.text = "No Highscores Available.";
      return;
    }

    // Sort highscores by time in descending order and take the top 5
    List<HighscoreController.HighscoreData> topHighscores = highscores
        .OrderByDescending(h => h.timeInSeconds)
        .Take(5)
        .ToList();

    // Format the highscore text
    string textToShow = "Top 5 Highscores:\n";
    foreach (var highscore in topHighscores)
    {
      textToShow += $"{FormatHighscoreEntry(highscore)}\n";
    }

    // Update the UI Text component
    highscoreText.text = textToShow;
  }

  /// <summary>
  /// JsonUtility gives an object with a null list for "{}", so the fallback yields an empty list
  /// instead of null.
  /// </summary>
  List<HighscoreController.HighscoreData> LoadHighscores()
  {
    // Load JSON string from PlayerPrefs
    string json = PlayerPrefs.GetString("gameScore", "{}");

    // Deserialize JSON to HighscoreList object
    HighscoreController.HighscoreList highscoreList = JsonUtility.FromJson<HighscoreController.HighscoreList>(json);

    // Return highscore data or empty list if null
    return highscoreList?.highscoreData ?? new List<HighscoreController.HighscoreData>();
  }

  string FormatHighscoreEntry(HighscoreController.HighscoreData highscoreData)
  {
    // Format highscore entry
    string ignoreUpgradesText = highscoreData.ignoreUpgrades > 0 ? "Yes" : "No";
    // Any value other than 0 is shown as Hard.
    string difficultyText = highscoreData.gameDifficulty == (int)LevelType.Normal ? "Normal" : "Hard";

    // The time is printed as stored, with no rounding or minute formatting.
    return $"Time: {highscoreData.timeInSeconds}s - Difficulty: {difficultyText} - Ignored Upgrades: {ignoreUpgradesText}";
  }
}
