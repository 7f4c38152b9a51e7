using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This class handles the highscore tracking for the end screen.
/// </summary>
public class HighscoreController : MonoBehaviour
{
    /// <summary>
    /// A nested class for HighscoreData containing the highscore.
    /// </summary>
    [System.Serializable]
    public class HighscoreData
    {
        /// <summary>
        /// The time achieved by the player.
        /// </summary>
        public float timeInSeconds;

        /// <summary>
        /// The game difficulty chosen by the player.
        /// </summary>
        public int gameDifficulty;

        /// <summary>
        /// Boolean variable for if the player was using stat upgrades for this game.
        /// </summary>
        public int ignoreUpgrades;

        /// <summary>
        /// The constructor for the HighscoreData class.
        /// </summary>
        /// <param name="timeInSeconds">The score time.</param>
        /// <param name="gameDifficulty">The game difficulty.</param>
        /// <param name="ignoreUpgrades">Boolean variable capturing statistic upgrades.</param>
        public HighscoreData(float timeInSeconds, int gameDifficulty, int ignoreUpgrades)
        {
            this.timeInSeconds = timeInSeconds;
            this.gameDifficulty = gameDifficulty;
            this.ignoreUpgrades = ignoreUpgrades;
        }
    }

    [System.Serializable]
    public class HighscoreList
    {
        /// <summary>
        /// The list of HighscoreData elements captured by the controller.
        /// </summary>
        public List<HighscoreData> highscoreData;
    }

    /// <summary>
    /// This subroutine is used to save the player score and gamer difficulty.
    /// </summary>
    /// <param name="timeInSeconds"></param>
    /// <param name="gameDifficulty"></param>
    public void SaveHighscore(float timeInSeconds, int gameDifficulty, int ignoreUpgrades)
    {
        // Each game appends a new entry; entries are never replaced or removed here.
        List<HighscoreData> highscore = LoadHighscores();
        highscore.Add(new HighscoreData(timeInSeconds, gameDifficulty, ignoreUpgrades));

        HighscoreList highscoreList = new HighscoreList() { highscoreData = highscore };
        // The whole list is stored as one JSON string under a single key.
        PlayerPrefs.SetString("gameScore", JsonUtility.ToJson(highscoreList));

        // Storing points to be used later such that we can upgrade user's statistics
        int availablePoints = PlayerPrefs.GetInt("availablePoints", 0);
        // Difficulty 0 earns 15 points per second survived and any other level 20, e.g. 42.5
        // seconds at level 1 gives 850.
        int multiFactor = PlayerPrefs.GetInt("gameLevel", (int)LevelType.Normal) == (int)LevelType.Normal ? 15 : 20;
        float awardedPoints = timeInSeconds * multiFactor;
        // The fractional part of the award is dropped.
        PlayerPrefs.SetInt("availablePoints", availablePoints + (int)awardedPoints);
    }

    /// <summary>
    /// A subroutine which gets all the gameScores from the playerprefs.
    /// </summary>
    /// <returns>List of time scores.</returns>
    private List<HighscoreData> LoadHighscores()
    {
        // With no saved scores the empty JSON object is parsed, which can leave the list field
        // unset.
        HighscoreList highscoreList = JsonUtility.FromJson<HighscoreList>(PlayerPrefs.GetString("gameScore", "{}"));

        // A null result or an unset list falls back to an empty list so the caller can append.
        return highscoreList?.highscoreData ?? new List<HighscoreData>();
    }
}
