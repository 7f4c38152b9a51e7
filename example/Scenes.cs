// The scenes in build order, built in code as the engine's scene files would build them: the
// objects, their inspector values (private [SerializeField] fields too, by name) and their event
// wiring. Art and sound are blank placeholders: a sprite is a name and a size, a clip a name.
using System;
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Host.Load runs each builder with Refresh held back until it returns, so the fields set here are
/// in place before any Awake or OnEnable.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// A name's position is its layer number, since LayerMask.NameToLayer takes the array index:
    /// "Ship" is 8, "Enemy" 9 and "Shield" 10, and a name not in the list gives -1.
    /// </summary>
    public static readonly string[] Layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Ship", "Enemy", "Shield" };

    /// <summary>
    /// The order is the build index: 0 is the main menu that Program opens, 1 the game screen that
    /// SceneIndex.GameScreen names, 2 the debug reset and 3 the dropdown sample, as "scene N"
    /// selects.
    /// </summary>
    public static readonly Action[] All = { MainMenu, GameScreen, DebugReset, DropdownSample };

    /// <summary>
    /// Each pair becomes one upgrade row in MainMenu: the key goes to the row's skillKey and the
    /// label starts the row's object names, as in "Shield Delay Slider" and "Shield Delay Buy".
    /// </summary>
    private static readonly (string key, string label)[] upgrades =
    {
        ("healthLevel", "Health"), ("shieldLevel", "Shield"), ("shieldRegenTimerLevel", "Shield Delay"),
        ("shieldRegenRateLevel", "Shield Regen"), ("attackSpeedLevel", "Attack Speed"), ("moveSpeedLevel", "Move Speed"),
        ("bulletsLevel", "Bullets"), ("bulletDamageLevel", "Bullet Damage"), ("bulletSpeedLevel", "Bullet Speed"),
        ("bulletSizeLevel", "Bullet Size")
    };

    /// <summary>
    /// Without a parent the object is a root, the kind that Host.Load removes at the next scene
    /// swap unless it is kept.
    /// </summary>
    private static GameObject Make(string name, GameObject parent = null)
    {
        GameObject g = new GameObject(name);
        g.transform.parent = parent?.transform;
        return g;
    }

    /// <summary>
    /// Each call makes a new object, so two calls with one name give two objects of that name.
    /// </summary>
    private static T Add<T>(string name, GameObject parent = null) where T : Component, new() => Make(name, parent).AddComponent<T>();

    /// <summary>
    /// Reaches non-public instance fields declared on the target's own type; a name that matches
    /// none makes GetField return null, and the call throws.
    /// </summary>
    private static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    private static TextMeshProUGUI Text(string name, string text, GameObject parent = null)
    {
        TextMeshProUGUI label = Add<TextMeshProUGUI>(name, parent);
        label.text = text;
        return label;
    }

    private static Button Button(string name, UnityAction onClick, GameObject parent = null)
    {
        Button button = Add<Button>(name, parent);
        button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// ShipSprite(2, 1) is "ship 2 level 1", one unit square; the menu's ship display and the
    /// game's ship bodies use the same naming.
    /// </summary>
    private static Sprite ShipSprite(int ship, int level) => new Sprite($"ship {ship} level {level}", 1f, 1f);

    private static GameObject MainCamera()
    {
        GameObject camera = Make("Main Camera");
        // Camera.main looks for this tag, so scripts that read it find this camera.
        camera.tag = "MainCamera";
        camera.transform.localPosition = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        return camera;
    }

    private static void MainMenu()
    {
        MainCamera();
        AudioSource music = Add<AudioSource>("Music");
        MusicVolumeSlider volume = music.gameObject.AddComponent<MusicVolumeSlider>();
        volume.musicSource = music;
        volume.musicVolumeSlider = Add<Slider>("Music Volume");
        // The slider's value is dropped; SetMusicVolume is called with no argument on each change.
        volume.musicVolumeSlider.onValueChanged.AddListener(value => volume.SetMusicVolume());

        MenuSelectionClick click = Add<MenuSelectionClick>("Click Sound");
        click.audioSource = click.gameObject.AddComponent<AudioSource>();
        // This one click source serves every menu button and toggle below.
        click.audioSource.clip = new AudioClip("click");
        Button MenuButton(string name, UnityAction onClick, GameObject parent = null)
        {
            // The click listener is added before the button's own action.
            Button button = Button(name, click.PlaySound, parent);
            button.onClick.AddListener(onClick);
            return button;
        }
        Toggle MenuToggle(string name, bool on = false)
        {
            Toggle toggle = Add<Toggle>(name);
            // The start state is set before the listener is added, so building the menu plays no
            // click.
            toggle.isOn = on;
            toggle.onValueChanged.AddListener(isOn => click.PlaySound());
            return toggle;
        }

        GameObject menu = Make("Menu");
        // StartGame and QuitGame sit on the Menu object; each button's label is a child object
        // with a text animation.
        GameObject start = MenuButton("Start", menu.AddComponent<StartGame>().Load).gameObject;
        Text("Start Label", "Start", start).gameObject.AddComponent<TMPTextAnimation>();
        GameObject quit = MenuButton("Quit", menu.AddComponent<QuitGame>().Quit).gameObject;
        Text("Quit Label", "Quit", quit).gameObject.AddComponent<TMPTextAnimation>();

        LevelToggle level = menu.AddComponent<LevelToggle>();
        // Normal starts on and Hard off.
        level.normalToggle = MenuToggle("Normal", true);
        level.hardToggle = MenuToggle("Hard");
        IgnoreUpgradesToggle ignore = menu.AddComponent<IgnoreUpgradesToggle>();
        ignore.ignoreUpgradesToggle = MenuToggle("Ignore Upgrades");
        // This toggle gets a second listener after the click.
        ignore.ignoreUpgradesToggle.onValueChanged.AddListener(isOn => ignore.OnToggleChanged());

        ShipToggle ships = menu.AddComponent<ShipToggle>();
        // Index 0 is ship 1 and index 1 is ship 2, both for the toggles and for shipSprites.
        ships.shipToggles = new[] { MenuToggle("Ship 1"), MenuToggle("Ship 2") };
        ships.shipDisplay = Add<Image>("Ship Display");
        ships.shipSprites = new List<ShipSprites>();
        for (int ship = 1; ship <= 2; ship++)
        {
            ShipSprites sprites = menu.AddComponent<ShipSprites>();
            // Each ship has three sprites, levels 0 to 2, in that order.
            for (int spriteLevel = 0; spriteLevel < 3; spriteLevel++)
            {
                sprites.shipSprites.Add(ShipSprite(ship, spriteLevel));
            }
            ships.shipSprites.Add(sprites);
        }

        foreach ((string key, string label) in upgrades)
        {
            UpgradeController row = menu.AddComponent<UpgradeController>();
            row.skillKey = key;
            // Bullets stops at 3 upgrades and every other row at 10; all rows share a base cost of
            // 100 and a multiplier of 1.5.
            row.maxUpgrades = key == "bulletsLevel" ? 3 : 10;
            row.baseUpgradeCost = 100;
            row.upgradeCostMultiplier = 1.5f;
            row.skillSlider = Add<Slider>(label + " Slider");
            row.skillLevelText = Text(label + " Level", label);
            row.skillButton = MenuButton(label + " Buy", row.BuySkill);
            // The buy button shows a 2 by 0.5 sprite, and its "Buy" text is a child of the button.
            row.skillButton.gameObject.AddComponent<Image>().sprite = new Sprite("buy", 2f, 0.5f);
            row.skillButton.gameObject.AddComponent<RectTransform>();
            row.skillButtonText = Text(label + " Buy Text", "Buy", row.skillButton.gameObject);
        }

        TextMeshProUGUI points = Text("Available Points", "");
        // Both texts start empty and are handed to the scripts on their own objects.
        points.gameObject.AddComponent<AvailablePoints>().pointsText = points;
        TextMeshProUGUI highscores = Text("Highscores", "");
        highscores.gameObject.AddComponent<HighscoreShow>().highscoreText = highscores;
    }

    private static void DebugReset()
    {
        MainCamera();
        // These field values are the whole setup; the scene has a camera and this object only.
        DebugPlayerPrefs prefs = Add<DebugPlayerPrefs>("Debug Player Prefs");
        prefs.availablePoints = 5000;
        prefs.healthLevel = 2;
        prefs.shieldLevel = 2;
        prefs.attackSpeedLevel = 1;
        prefs.bulletsLevel = 1;
        prefs.selectedShip = 1;
    }

    private static void DropdownSample()
    {
        MainCamera();
        DropdownSample sample = Add<DropdownSample>("Dropdown Sample");
        // The sample's three references are private fields, so they are set by name.
        Set(sample, "text", Text("Text", ""));
        Set(sample, "dropdownWithoutPlaceholder", Add<TMP_Dropdown>("Dropdown"));
        TMP_Dropdown withPlaceholder = Add<TMP_Dropdown>("Dropdown With Placeholder");
        // This dropdown starts at -1 before it reaches the sample, while the other keeps its own
        // starting value.
        withPlaceholder.value = -1;
        Set(sample, "dropdownWithPlaceholder", withPlaceholder);
        // Submit is a root object whose click calls the sample's OnButtonClick.
        Button("Submit", sample.OnButtonClick);
    }

    // A sprite with a trigger of its size, on one of the project's layers.
    private static GameObject Body(string name, string layer, Sprite sprite, GameObject parent = null)
    {
        GameObject body = Make(name, parent);
        body.layer = LayerMask.NameToLayer(layer);
        body.AddComponent<SpriteRenderer>().sprite = sprite;
        // The collider has no size of its own: Collider2D.Touches compares renderer bounds, so the
        // sprite size times the object's scale is the trigger size.
        body.AddComponent<Collider2D>();
        return body;
    }

    private static GameObject Bullet(string layer, float speed, GameObject explosion, AudioClip clash)
    {
        // For layer "Ship" this makes "Ship Bullet" with sprite "ship bullet", 0.1 by 0.3 units.
        GameObject bullet = Body(layer + " Bullet", layer, new Sprite(layer.ToLower() + " bullet", 0.1f, 0.3f));
        bullet.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        BulletAttributes attributes = bullet.AddComponent<BulletAttributes>();
        // Health and Damage both get 10.
        attributes.Health = attributes.Damage = 10;
        attributes.Speed = speed;
        attributes.Size = new Vector2(1, 1);
        attributes.ExplosionPrefab = explosion;
        // One clash clip is shared, so player and enemy bullets report the same sound name.
        bullet.AddComponent<BulletCollision>().shieldCollisionSound = clash;
        bullet.AddComponent<DeleteOutOfScreen>();
        // As a template it leaves the scene, so only its copies move, collide and leave the
        // screen.
        Host.Prefab(bullet);
        return bullet;
    }

    private static ShipAttributes Ship(GameObject ship, float health, float shield, float attackSpeed, GameObject bullet, GameObject explosion)
    {
        ShipAttributes attributes = ship.AddComponent<ShipAttributes>();
        // Current values start at the maximum, so a ship comes in with full health and shield.
        attributes.CurrentHealth = attributes.MaxHealth = health;
        attributes.CurrentShield = attributes.MaxShield = shield;
        attributes.ShieldRegenTimer = 30;
        attributes.ShieldRegenRate = 2;
        attributes.AttackSpeed = attackSpeed;
        attributes.MoveSpeed = 1.5f;
        attributes.Bullets = 1;
        attributes.BulletPrefab = bullet;
        attributes.ExplosionPrefab = explosion;
        // Each ship gets its own clip object, but all are named "hit", so the printed sound is the
        // same.
        attributes.hitSound = new AudioClip("hit");
        return attributes;
    }

    private static GameObject Enemy(string name, GameObject bullet, GameObject explosion)
    {
        // "Enemy A" gets sprite "enemy a", 0.8 units square, on the Enemy layer.
        GameObject enemy = Body(name, "Enemy", new Sprite(name.ToLower(), 0.8f, 0.8f));
        enemy.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        // Enemies have 30 health, no shield and an attack speed of 0.5.
        Ship(enemy, 30, 0, 0.5f, bullet, explosion).isEnemy = true;
        enemy.AddComponent<SpawnStatus>();
        enemy.AddComponent<AutoMoveAfterSpawn>();
        enemy.AddComponent<DeleteOutOfScreen>().ignoreTop = true;
        // At -0.4 the fire point sits on the bottom edge of the 0.8-unit sprite; as a child it is
        // copied with the enemy, and Host.Clone points behaviour fields that refer into the copied
        // tree at the copy's own child.
        Make("Fire Point", enemy).transform.localPosition = new Vector3(0, -0.4f, 0);
        return enemy;
    }

    private static void GameScreen()
    {
        // Only this scene's camera carries CameraTremor.
        MainCamera().AddComponent<CameraTremor>();
        GameObject background = Make("Background");
        GenerateStarMovement stars = background.AddComponent<GenerateStarMovement>();
        stars.backgroundPrefab = Make("Stars");
        // At 6 by 10 units the stars cover the view: with orthographicSize 5 the view is 10 high
        // and, on the 540 by 960 screen, 2 × 5 × 0.5625 = 5.625 wide.
        stars.backgroundPrefab.AddComponent<SpriteRenderer>().sprite = new Sprite("stars", 6, 10);
        stars.prefabSpeed = 0.5f;
        GenerateBackground decorations = background.AddComponent<GenerateBackground>();
        decorations.randomPrefabs = new[] { Make("Planet"), Make("Asteroid") };
        foreach (GameObject decoration in decorations.randomPrefabs)
        {
            // Planet and Asteroid each get a 0.6-unit square sprite before they become templates.
            decoration.AddComponent<SpriteRenderer>().sprite = new Sprite(decoration.name.ToLower(), 0.6f, 0.6f);
            Host.Prefab(decoration);
        }
        // The stars object becomes a template only after its sprite is set.
        Host.Prefab(stars.backgroundPrefab);
        decorations.prefabSpeed = 1;
        // Decorations move at speed 1, against 0.5 for the stars, with spawn delays from 4 to 8.
        decorations.minSpawnDelay = 4;
        decorations.maxSpawnDelay = 8;
        foreach (string source in new[] { "Shield Break Sound", "Shield Collision Sound", "Hit Sound" })
        {
            // These three sources are created without clips.
            Add<AudioSource>(source);
        }

        TimerController timer = Add<TimerController>("Timer Controller");
        timer.gameObject.tag = "Timer Controller";
        timer.clockText = Text("Clock", "00:00");
        Add<HighscoreController>("Highscore Controller").gameObject.tag = "Highscore Controller";
        ShipStatusController status = Add<ShipStatusController>("Ship Status Controller");
        status.gameObject.tag = "Ship Status Controller";
        status.healthText = Text("Health", "");
        status.shieldText = Text("Shield", "");
        Add<GameOverHandler>("Game Over Handler");
        GameOver gameOver = Add<GameOver>("Game Over");
        GameObject gameOverScreen = Make("Game Over Screen", gameOver.gameObject);
        Text("Game Over Text", "Game Over", gameOverScreen);
        // The Game Over screen and its Main Menu button are private fields, set by name; the
        // screen is a child of the Game Over object and holds the text and the button.
        Set(gameOver, "gameOverScreen", gameOverScreen);
        Set(gameOver, "mainMenuButton", Add<Button>("Main Menu", gameOverScreen));

        Image pauseImage = Add<Image>("Pause");
        pauseImage.sprite = new Sprite("pause", 0.5f, 0.5f);
        PauseButton pause = pauseImage.gameObject.AddComponent<PauseButton>();
        Set(pause, "pausedSprite", new Sprite("play", 0.5f, 0.5f));
        // The in-game sprite is the very sprite the image starts with, and the paused sprite is
        // "play".
        Set(pause, "inGameSprite", pauseImage.sprite);
        // The Button on the pause image runs TogglePause.
        pauseImage.gameObject.AddComponent<Button>().onClick.AddListener(pause.TogglePause);
        PauseMenu pauseMenu = Add<PauseMenu>("Pause Menu");
        GameObject pausePanel = Make("Pause Panel", pauseMenu.gameObject);
        Text("Paused", "Paused", pausePanel);
        Button("Resume", pauseMenu.ResumeGame, pausePanel);
        // Resume and Quit sit under Pause Panel, a child of the Pause Menu object; Quit calls the
        // QuitMenu on that object.
        Button("Quit", pauseMenu.gameObject.AddComponent<QuitMenu>().Quit, pausePanel);

        GameObject explosion = Make("Explosion");
        explosion.AddComponent<SpriteRenderer>().sprite = new Sprite("explosion", 0.6f, 0.6f);
        // The explosion template carries a duration of 0.5 seconds.
        explosion.AddComponent<DeleteBasedOnDuration>().gameObjectDuration = 0.5f;
        Host.Prefab(explosion);
        AudioClip clash = new AudioClip("bullet clash");
        // The player's bullet flies on the Ship layer at speed 3; the enemy's, made below, flies
        // on the Enemy layer at 2.5.
        GameObject playerBullet = Bullet("Ship", 3, explosion, clash);

        SpawnShip shipSpawner = Add<SpawnShip>("Ship Spawner");
        shipSpawner.shipPrefabs = new List<ShipPrefabs>();
        for (int shipNumber = 1; shipNumber <= 2; shipNumber++)
        {
            // There is one ShipPrefabs per ship, holding its levels 0 to 2 in order, so
            // shipPrefabs[0] is ship 1.
            ShipPrefabs prefabs = shipSpawner.gameObject.AddComponent<ShipPrefabs>();
            for (int shipLevel = 0; shipLevel < 3; shipLevel++)
            {
                // Without upgrades a ship keeps these values of its own, stronger at each level.
                GameObject ship = Body("Player Ship", "Ship", ShipSprite(shipNumber, shipLevel));
                // The player's body keeps the default Dynamic type, unlike the Kinematic bullets
                // and enemies.
                ship.AddComponent<Rigidbody2D>();
                // Levels 0, 1 and 2 give health 90, 100 and 110 and shield 15, 20 and 25, all with
                // attack speed 1.5.
                ShipAttributes attributes = Ship(ship, 90 + 10 * shipLevel, 15 + 5 * shipLevel, 1.5f, playerBullet, explosion);
                // The shield is a child on the Shield layer, 1.4 units square, so its trigger
                // reaches 0.7 from the centre against the ship's 0.5.
                attributes.ShieldPrefab = Body("Shield", "Shield", new Sprite("shield", 1.4f, 1.4f), ship);
                attributes.shieldCollisionSound = new AudioClip("shield hit");
                attributes.shieldBreakSound = new AudioClip("shield break");
                ship.AddComponent<ShipMovement>();
                ShipShoot shoot = ship.AddComponent<ShipShoot>();
                shoot.firePoint = Make("Fire Point", ship).transform;
                // At 0.5 the fire point sits on the top edge of the one-unit ship sprite.
                shoot.firePoint.localPosition = new Vector3(0, 0.5f, 0);
                shoot.spacingFactor = 0.25f;
                shoot.offsetY = 0.1f;
                ship.AddComponent<ShipCollision>();
                // Making the ship a template takes its shield and fire point out of the scene with
                // it.
                Host.Prefab(ship);
                prefabs.shipPrefabs.Add(ship);
            }
            shipSpawner.shipPrefabs.Add(prefabs);
        }

        GameObject enemyBullet = Bullet("Enemy", 2.5f, explosion, clash);
        GameObject enemyA = Enemy("Enemy A", enemyBullet, explosion);
        // Enemy A gets a moveSideInterval of 3 and shoots straight; Enemy B gets a
        // moveDownInterval of 1.5 and shoots diagonally; both fire from their own Fire Point
        // child.
        enemyA.AddComponent<AutoMoveHorizontal>().moveSideInterval = 3;
        AutoShootStraight straight = enemyA.AddComponent<AutoShootStraight>();
        straight.firePoint = enemyA.transform.Find("Fire Point");
        straight.spacingFactor = 0.25f;
        GameObject enemyB = Enemy("Enemy B", enemyBullet, explosion);
        enemyB.AddComponent<AutoMoveVertical>().moveDownInterval = 1.5f;
        AutoShootDiagonal diagonal = enemyB.AddComponent<AutoShootDiagonal>();
        diagonal.firePoint = enemyB.transform.Find("Fire Point");
        diagonal.spacingFactor = 0.25f;
        Host.Prefab(enemyA);
        Host.Prefab(enemyB);
        // The spawner gets both templates, A at index 0 and B at index 1.
        Add<SpawnEnemies>("Enemy Spawner").enemiesPrefabs = new[] { enemyA, enemyB };
    }
}
