/*
 * Plays the game scene by scripted input and checks what ends up in the scene, on the rendered
 * screen text and in the saved values. Each test can preset saved values with Saved, start a game
 * with Run or Quiet, then keep the same session going with More, inspecting objects through Host,
 * Player and Enemies between steps. The expected numbers come from the upgrade levels, difficulty
 * and elapsed game time the test sets up, so changing a balance constant means changing these
 * assertions together.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : Play
{
    [Fact]
    public void ChosenShipSpawnsAtItsLevelWithItsUpgrades()
    {
        // Selected ship index 1 shows as sprite "ship 2". Against the base 100 health and 20
        // shield that the damage tests below rely on, health level 10 gives 150 and shield level 2
        // gives 30.
        Saved(("selectedShip", 1), ("healthLevel", 10), ("shieldLevel", 2));
        string screen = Run("click Start");
        Assert.Contains("Player Ship: sprite ship 2 level 1 at (0.00, 0.00)", screen);
        Assert.Contains("Health: \"150/150\"", screen);
        Assert.Contains("Shield: \"30/30\"", screen);
    }

    [Fact]
    public void ArrowKeysMoveTheShipUntilTheScreenEdge()
    {
        Quiet();
        // Holding right for 5 s stops at x 2.31, the edge. Then 0.5 s of left-down moves x back by
        // 1.00 before down alone reaches the bottom edge at y -4.50.
        Assert.Contains("Player Ship: sprite ship 1 level 0 at (2.31, 0.00)", More("hold RightArrow 5"));
        Assert.Contains("Player Ship: sprite ship 1 level 0 at (1.31, -4.50)", More("hold LeftArrow+DownArrow 0.5", "hold DownArrow 5"));
    }

    [Fact]
    public void SpaceFiresVolleysOfUpgradedBullets()
    {
        // With these levels, holding Space for 1.1 s must leave exactly 6 bullets, each with
        // damage 16, upward speed 3 and scale 2.
        Saved(("bulletsLevel", 2), ("bulletDamageLevel", 3), ("bulletSpeedLevel", 5), ("bulletSizeLevel", 10));
        Quiet();
        More("hold Space 1.1");
        GameObject[] bullets = Host.Objects.Where(g => g.name == "Ship Bullet").ToArray();
        Assert.Equal(6, bullets.Length);
        Assert.All(bullets, bullet =>
        {
            Assert.Equal(16, bullet.GetComponent<BulletAttributes>().Damage);
            Assert.Equal(3f, bullet.GetComponent<Rigidbody2D>().velocity.y, 3);
            Assert.Equal(2f, bullet.transform.localScale.x, 3);
        });
    }

    [Fact]
    public void EnemiesSpawnAboveTheViewAndGrowStrongerWithTime()
    {
        // The first enemy appears as soon as the game starts, at y 6, above the view, with any x.
        Assert.Matches(@"Enemy [AB]: sprite enemy [ab] at \([-.\d]+, 6\.00\)", Run("click Start"));
        Quiet();
        More("wait 26");
        // Turns spawning on after the 26 s wait, so the enemy that spawns 45.5 s into the game
        // carries the time-scaled stats checked below.
        UnityEngine.Object.FindObjectOfType<SpawnEnemies>().SetSpawningActive(true);
        // The next spawn comes 9 to 18 seconds after the first, and any later one before 50 s.
        More("wait 19.5");
        ShipAttributes[] enemies = Enemies.Select(g => g.GetComponent<ShipAttributes>()).ToArray();
        Assert.NotEmpty(enemies);
        Assert.All(enemies, enemy =>
        {
            // By then the base 30 health has grown by 7.5% and the base 0.5 attack speed by 3.5%.
            Assert.Equal(30 * 1.075f, enemy.MaxHealth, 3);
            Assert.Equal(0.5f * 1.035f, enemy.AttackSpeed, 3);
        });
    }

    [Fact]
    public void EnemySpawnsOnHardComeSoonerEachTimeDownToOneASecond()
    {
        Saved(("gameLevel", 1));
        Run("click Start");
        // Removes the player so only spawning runs during the long wait.
        UnityEngine.Object.Destroy(GameObject.Find("Player Ship"));
        // Hard starts at 4 to 13 seconds after the first spawn, one less each time, so by 90 s it is 1.
        More("wait 95");
        // Clears the enemies piled up so far, so the count below covers only the next 4.5 s: at
        // one spawn a second, that is 4 or 5.
        DestroyEnemies();
        More("wait 4.5");
        Assert.InRange(Enemies.Length, 4, 5);
    }

    [Fact]
    public void EnemiesFlyInThenMoveSideToSideOrStepDown()
    {
        Quiet();
        // Prefab 0 ends up moving sideways and prefab 1 stepping down, as the assertions after the
        // 4 s wait show.
        GameObject sideways = Spawn(EnemyPrefabs[0], -1, 6), downward = Spawn(EnemyPrefabs[1], 1, 6);
        More("wait 3");
        // Both finish their fly-in within 3 s and end below y 5.
        Assert.True(sideways.GetComponent<SpawnStatus>().SpawnCompleted && downward.GetComponent<SpawnStatus>().SpawnCompleted);
        Vector3 side = sideways.transform.position, down = downward.transform.position;
        Assert.True(side.y < 5 && down.y < 5);
        More("wait 4");
        Assert.Equal(side.y, sideways.transform.position.y);
        Assert.NotEqual(side.x, sideways.transform.position.x);
        Assert.Equal(down.x, downward.transform.position.x);
        Assert.True(downward.transform.position.y < down.y);
    }

    [Fact]
    public void EnemiesFireStraightAndDiagonalVolleysThatGrowWithTime()
    {
        Quiet();
        More("wait 26");
        // After 26 s of game time, two enemies fire within 0.1 s: three bullets in all, one
        // straight down and one to each lower diagonal.
        Spawn(EnemyPrefabs[0], -1, 4);
        Spawn(EnemyPrefabs[1], 1, 4);
        More("wait 0.1");
        GameObject[] bullets = Host.Objects.Where(g => g.name == "Enemy Bullet").ToArray();
        Vector2[] velocities = bullets.Select(g => g.GetComponent<Rigidbody2D>().velocity).ToArray();
        Assert.Equal(3, bullets.Length);
        Assert.Contains(velocities, v => v.x == 0 && v.y < 0);
        Assert.Contains(velocities, v => v.x > 0 && v.y < 0);
        Assert.Contains(velocities, v => v.x < 0 && v.y < 0);
        // Enemy bullet damage scales by the same 7.5% as enemy health at this time.
        Assert.All(bullets, g => Assert.Equal(10 * 1.075f, g.GetComponent<BulletAttributes>().Damage, 3));
    }

    [Fact]
    public void BulletsHitShieldsShipsAndBulletsOfTheOtherSideOnly()
    {
        Quiet();
        // An enemy bullet fired down at the player takes its 10 damage from the 20 shield alone,
        // so health stays 100. It also plays both hit sounds and is gone afterwards.
        Spawn(EnemyBullet, 0, 2, -3);
        string screen = More("wait 1");
        Assert.Equal(10, Player.CurrentShield);
        Assert.Equal(100, Player.CurrentHealth);
        Assert.Contains("sound: shield hit", screen);
        Assert.Contains("sound: hit", screen);
        Assert.DoesNotContain("Enemy Bullet", screen);
        // Two sides' bullets of equal damage destroy each other; one side's bullets pass.
        Spawn(Player.BulletPrefab, 1.5f, -1, 3);
        Spawn(EnemyBullet, 1.5f, 1, -3);
        Spawn(EnemyBullet, -1.5f, -1, 3);
        Spawn(EnemyBullet, -1.5f, 1, -3);
        screen = More("wait 0.5");
        Assert.Equal(2, Host.Objects.Count(g => g.name == "Enemy Bullet" && g.transform.position.x < 0));
        Assert.Equal(0, Host.Objects.Count(g => g.name.EndsWith("Bullet") && g.transform.position.x > 0));
        Assert.Equal(2, Host.Objects.Count(g => g.name == "Explosion"));
        Assert.Contains("sound: bullet clash", screen);
    }

    [Fact]
    public void ShieldTakesDamageFirstBreaksAndRegeneratesOnlyAfterTheDelay()
    {
        Quiet();
        // 25 damage spends the 20 shield and carries the remaining 5 into health. The camera is
        // shaken at once.
        Player.TakeDamage(25);
        Assert.Equal(0, Player.CurrentShield);
        Assert.Equal(95, Player.CurrentHealth);
        Assert.NotEqual(0, Camera.main.transform.localPosition.x);
        // At 29 s the shield is still broken and the camera is back at its rest position (0, 0,
        // -10).
        string screen = More("wait 29");
        Assert.Contains("sound: shield break", screen);
        Assert.DoesNotContain("Shield: sprite", screen);
        Assert.Equal(new Vector3(0, 0, -10), Camera.main.transform.localPosition);
        screen = More("wait 2");
        Assert.Contains("Shield: sprite shield", screen);
        // Two seconds later it has come back and regained only 1 or 2 points, so regeneration
        // started somewhere in between.
        Assert.InRange(Player.CurrentShield, 1, 2);
    }

    [Fact]
    public void AnEnemyWithNoHealthLeftExplodesWithoutShakingTheCamera()
    {
        Quiet();
        // 30 damage uses up all of this enemy's base health. Unlike the player's hits above, this
        // leaves the camera still.
        Spawn(EnemyPrefabs[0], -1, 3).GetComponent<ShipAttributes>().TakeDamage(30);
        Assert.Equal(new Vector3(0, 0, -10), Camera.main.transform.localPosition);
        string screen = More("wait 0.1");
        Assert.DoesNotContain("Enemy A", screen);
        Assert.Contains("Explosion: sprite explosion at (-1.00, 3.00)", screen);
    }

    [Fact]
    public void ShipsThatMeetBothTakeDamageAndThePlayerIsPushedBack()
    {
        Quiet();
        ShipAttributes enemy = Spawn(EnemyPrefabs[0], 0, 0.8f).GetComponent<ShipAttributes>();
        // With no bullets, the enemy cannot fire, so the damage below comes only from the ships
        // touching.
        enemy.Bullets = 0;
        More("wait 0.05");
        Assert.NotEqual(0, Camera.main.transform.localPosition.x);
        More("wait 0.5");
        // Each side takes 10: the player's shield drops from 20 and the enemy's health from 30,
        // and the player is pushed down to about y -0.5.
        Assert.Equal(10, Player.CurrentShield);
        Assert.Equal(20, enemy.CurrentHealth);
        Assert.Equal(-0.5f, Player.transform.position.y, 1);
    }

    [Fact]
    public void ClockCountsMinutesAndSeconds()
    {
        Assert.Contains("Clock: \"00:12\"", Run("click Start", "wait 12"));
    }

    [Fact]
    public void PauseHoldsTheGameUntilResumedAndQuitReturnsUnpaused()
    {
        Run("click Start", "wait 1");
        // While paused for 1 s the clock stays at 00:01, and the pause button shows the play
        // image.
        string screen = More("hold Escape 0.1", "wait 1");
        Assert.Contains("Paused: \"Paused\"", screen);
        Assert.Contains("Pause: button, image play", screen);
        Assert.Contains("Clock: \"00:01\"", screen);
        screen = More("click Resume", "wait 1");
        Assert.DoesNotContain("Paused:", screen);
        Assert.Contains("Clock: \"00:02\"", screen);
        Assert.Contains("Start: button", More("click Pause", "click Quit"));
        // A game started after Quit begins unpaused with a fresh clock.
        Assert.Contains("Clock: \"00:01\"", More("click Start", "wait 1"));
    }

    [Fact]
    public void GameOverShowsASecondAfterDeathStopsTimeAndSavesTheScore()
    {
        Saved(("gameLevel", 1));
        Run("click Start", "wait 2");
        // Two hits in one frame end the game once; an enemy dying after that leaves the health shown.
        ShipAttributes player = Player;
        // The second hit lands in the same frame as the first and must not end the game a second
        // time.
        player.TakeDamage(1000);
        player.TakeDamage(1000);
        More("wait 0.1");
        // This enemy dies after the player has died, and the health shown must stay 0/100.
        Spawn(EnemyPrefabs[0], -1, 3).GetComponent<ShipAttributes>().TakeDamage(30);
        string screen = More("wait 0.5");
        // Game Over is not yet shown at 0.6 s after death but is shown at 1.6 s.
        Assert.DoesNotContain("Game Over Text", screen);
        Assert.Contains("Health: \"0/100\"", screen);
        screen = More("wait 1");
        Assert.Contains("Game Over Text: \"Game Over\"", screen);
        float time = UnityEngine.Object.FindObjectOfType<TimerController>().TimeInSeconds;
        More("wait 1");
        // Time is frozen once the game is over.
        Assert.Equal(time, UnityEngine.Object.FindObjectOfType<TimerController>().TimeInSeconds);
        // On Hard, points are 20 per second of survival, with the fraction dropped.
        Assert.Equal((int)(time * 20), Points);
        screen = More("hold Escape 0.1", "click Main Menu");
        Assert.Contains($"\"Top 5 Highscores: | Time: {time}s - Difficulty: Hard - Ignored Upgrades: No\"", screen);
        Assert.Contains($"\"Available Points: {(int)(time * 20)}\"", screen);
        // A new game is neither over nor paused, so Pause pauses it.
        screen = More("click Start", "click Pause", "wait 1");
        Assert.False(GameOver.IsGameOver);
        Assert.Contains("Paused: \"Paused\"", screen);
        Assert.Contains("Clock: \"00:00\"", screen);
    }

    [Fact]
    public void PointsAreFifteenASecondOnNormalWithTheFractionDropped()
    {
        Saved(("availablePoints", 5));
        Run("click Start");
        // On Normal (difficulty 0) 10.99 s earns 15 × 10.99 = 164.85 points, truncated to 164,
        // which are added to the 5 already saved.
        UnityEngine.Object.FindObjectOfType<HighscoreController>().SaveHighscore(10.99f, 0, 0);
        Assert.Equal(5 + 164, Points);
    }

    [Fact]
    public void BackgroundScrollsTwoStarTilesAndAddsRandomObjects()
    {
        Run("click Start");
        string screen = More("wait 12");
        // After 12 s the two star tiles sit 10 units apart, at -1 and 9.
        float[] stars = Host.Objects.Where(g => g.name == "Stars").Select(g => g.transform.position.y).OrderBy(y => y).ToArray();
        Assert.Equal(-1f, stars[0], 1);
        Assert.Equal(9f, stars[1], 1);
        Assert.Matches("(Planet|Asteroid): sprite", screen);
    }

    [Fact]
    public void ObjectsLeavingTheScreenAndExplosionsAreDestroyed()
    {
        Quiet();
        Assert.Contains("Ship Bullet", More("hold Space 0.6"));
        Spawn(Player.ExplosionPrefab, 2, 2);
        // Within 6 s the bullets have left the screen and the explosion has ended, and both must
        // be gone from the scene.
        string screen = More("wait 6");
        Assert.DoesNotContain("Ship Bullet", screen);
        Assert.DoesNotContain("Explosion", screen);
    }
}
