/*
 * Checks the main menu by driving it with text commands (click, slide, hover, leave, pick, scene,
 * wait) through Run and More, then asserting on the returned screen text and on PlayerPrefs. Saved
 * seeds stored values before a run, so each test first sets its upgrade levels, points or
 * highscore JSON. More is used for steps that go on from the screen Run left. The assertions pin
 * exact labels, costs and order, so changing menu wording or formatting breaks these tests.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void StartLoadsTheGameScreen()
    {
        string screen = Run("click Start");
        Assert.Contains("Clock: \"00:00\"", screen);
        Assert.DoesNotContain("Start: button", screen);
    }

    [Fact]
    public void QuitEndsTheProgram()
    {
        Assert.StartsWith("> click Quit", Run("click Quit", "wait 1"));
    }

    [Fact]
    public void DifficultyKeepsExactlyOneToggleOnAndSavesIt()
    {
        // Hard stores gameLevel 1 and Normal stores 0, and choosing one turns the other off.
        string screen = Run("click Hard");
        Assert.Contains("Normal: off", screen);
        Assert.Equal(1, PlayerPrefs.GetInt("gameLevel"));
        // Turning off the toggle that is on turns it straight back on.
        screen = More("click Hard");
        Assert.Contains("Hard: on", screen);
        Assert.Contains("Normal: off", screen);
        More("click Normal");
        Assert.Equal(0, PlayerPrefs.GetInt("gameLevel"));
    }

    [Fact]
    public void IgnoringUpgradesKeepsTheShipsOwnStats()
    {
        // Health level 5 is saved, but ignoreUpgrades makes the game screen show the ship's base
        // 90/90 health and 15/15 shield.
        Saved(("healthLevel", 5));
        string screen = Run("click Ignore Upgrades", "click Start");
        Assert.Equal(1, PlayerPrefs.GetInt("ignoreUpgrades"));
        Assert.Contains("Health: \"90/90\"", screen);
        Assert.Contains("Shield: \"15/15\"", screen);
    }

    [Fact]
    public void ShipChoiceShowsThatShipForTheTotalUpgradeLevel()
    {
        // The levels total 10 + 10 + 3 + 1 = 24, for which Ship 2 is expected at display level 2.
        // selectedShip is stored from zero, so Ship 2 saves 1.
        Saved(("healthLevel", 10), ("shieldLevel", 10), ("bulletsLevel", 3), ("moveSpeedLevel", 1));
        string screen = Run("click Ship 2");
        Assert.Contains("Ship 1: off", screen);
        Assert.Contains("Ship Display: image ship 2 level 2", screen);
        Assert.Equal(1, PlayerPrefs.GetInt("selectedShip"));
        Assert.Equal(2, PlayerPrefs.GetInt("selectedShipLevel"));
        // The chosen ship stays chosen when clicked again.
        Assert.Contains("Ship 2: on", More("click Ship 2"));
    }

    [Fact]
    public void BuyingSpendsThePointsAndRaisesTheLevelAndCost()
    {
        // The first Health level costs 100, which leaves 250 - 100 = 150 points, and the next
        // level's cost rises to 150.
        Saved(("availablePoints", 250));
        string screen = Run("click Health Buy");
        Assert.Contains("\"Health 1/10\"", screen);
        Assert.Contains("\"Buy (150)\"", screen);
        Assert.Contains("\"Available Points: 150\"", screen);
        Assert.Equal(1, PlayerPrefs.GetInt("healthLevel"));
    }

    [Fact]
    public void BuyingWithTooFewPointsOrAtMaxSpendsNothing()
    {
        // Of 140 points, the first Health buy spends 100. The second needs 150 against the 40
        // left, so it does nothing and the button is not interactable. Bullets at level 3 is
        // already at its maximum.
        Saved(("availablePoints", 140), ("bulletsLevel", 3));
        string screen = Run("click Health Buy", "click Health Buy", "click Bullets Buy");
        Assert.Contains("\"Health 1/10\"", screen);
        Assert.Contains("Health Buy: button, not interactable", screen);
        Assert.Contains("Bullets Buy: button, not interactable, image hidden", screen);
        Assert.Contains("\"Max Level\"", screen);
        Assert.Equal(40, Points);
        Assert.Equal(3, PlayerPrefs.GetInt("bulletsLevel"));
    }

    [Fact]
    public void AvailablePointsShowTheSavedTotal()
    {
        Saved(("availablePoints", 1234));
        Assert.Contains("\"Available Points: 1234\"", Run());
    }

    [Fact]
    public void HighscoresShowTheFiveLongestTimes()
    {
        Assert.Contains("\"No Highscores Available.\"", Run());
        // Six entries come in mixed order. Only the five longest show, from 60s down, so the 10s
        // entry is dropped. gameDifficulty 1 reads Hard and ignoreUpgrades 1 reads Yes.
        Saved(("gameScore", "{\"highscoreData\":[" +
            "{\"timeInSeconds\":10,\"gameDifficulty\":0,\"ignoreUpgrades\":0},{\"timeInSeconds\":60,\"gameDifficulty\":1,\"ignoreUpgrades\":1}," +
            "{\"timeInSeconds\":20,\"gameDifficulty\":0,\"ignoreUpgrades\":0},{\"timeInSeconds\":50,\"gameDifficulty\":0,\"ignoreUpgrades\":0}," +
            "{\"timeInSeconds\":30,\"gameDifficulty\":0,\"ignoreUpgrades\":0},{\"timeInSeconds\":40,\"gameDifficulty\":0,\"ignoreUpgrades\":0}]}"));
        Assert.Contains("\"Top 5 Highscores: | Time: 60s - Difficulty: Hard - Ignored Upgrades: Yes | Time: 50s - Difficulty: Normal - Ignored Upgrades: No" +
            " | Time: 40s - Difficulty: Normal - Ignored Upgrades: No | Time: 30s - Difficulty: Normal - Ignored Upgrades: No" +
            " | Time: 20s - Difficulty: Normal - Ignored Upgrades: No\"", Run());
    }

    [Fact]
    public void MusicVolumeIsSetSavedAndRestoredNextStart()
    {
        // The first run sets and saves 0.3, and the second Run must show it restored in the
        // slider.
        Run("slide Music Volume 0.3");
        Assert.Equal(0.3f, GameObject.Find("Music").GetComponent<AudioSource>().volume, 3);
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("musicVolume"), 3);
        Assert.Contains("Music Volume: slider 0.3", Run());
    }

    [Fact]
    public void MenuClicksPlayTheClickSound()
    {
        Assert.Contains("sound: click", Run("click Hard"));
    }

    [Fact]
    public void HoverFadesTheLabelToOrangeWithAThickerOutlineAndBack()
    {
        // After 0.5 seconds of hover, the label has faded to #FFC757 with outline 0.20. Leaving
        // fades it back to #FFFFFF and 0.10.
        Assert.Contains("Start Label: \"Start\" #FFC757 outline 0.20", Run("hover Start Label", "wait 0.5"));
        Assert.Contains("Start Label: \"Start\" #FFFFFF outline 0.10", More("leave Start Label", "wait 0.5"));
    }

    [Fact]
    public void DebugSceneOverwritesTheSavedProgress()
    {
        // Going to scene 2 and back to scene 0 replaces the seeded 7 points, Bullet Size 4 and
        // highscore with fixed values: 5000 points, Health 2, Bullet Size 0, Ship 2 and no
        // highscores.
        Saved(("availablePoints", 7), ("bulletSizeLevel", 4), ("gameScore", "{\"highscoreData\":[{\"timeInSeconds\":5}]}"));
        string screen = Run("scene 2", "scene 0");
        Assert.Contains("\"Available Points: 5000\"", screen);
        Assert.Contains("\"Health 2/10\"", screen);
        Assert.Contains("\"Bullet Size 0/10\"", screen);
        Assert.Contains("Ship 2: on", screen);
        Assert.Contains("\"No Highscores Available.\"", screen);
    }

    [Fact]
    public void DropdownSampleShowsBothValuesOnlyOnceThePlaceholderHasAChoice()
    {
        // Submitting before the placeholder dropdown has a choice gives the error. After picking
        // 2, the text lists both dropdowns' values, 0 and 2.
        Assert.Contains("Text: \"Error: Please make a selection\"", Run("scene 3", "click Submit"));
        Assert.Contains("Text: \"Selected values: | 0 - 2\"", More("pick Dropdown With Placeholder 2", "click Submit"));
    }

    [Fact]
    public void ACommandNamingNothingOnScreenChangesNothing()
    {
        // Resume is not on the menu and Volume names nothing, so the music volume stays at 0.5 and
        // the menu stays up.
        string screen = Run("click Resume", "slide Volume 1");
        Assert.Contains("nothing named \"Volume\" is on screen", screen);
        Assert.Contains("Music Volume: slider 0.5", screen);
        Assert.Contains("Start: button", screen);
    }
}
