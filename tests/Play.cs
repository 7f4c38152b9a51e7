// Plays the example's own scenes through its own commands, with a PlayerPrefs file of the test's own.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine is one per process, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play
{
    protected Play()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json"));
    }

    protected static int Points => PlayerPrefs.GetInt("availablePoints");

    protected static ShipAttributes Player => GameObject.Find("Player Ship").GetComponent<ShipAttributes>();

    protected static GameObject[] EnemyPrefabs => UnityEngine.Object.FindObjectOfType<SpawnEnemies>().enemiesPrefabs;

    protected static GameObject[] Enemies => Host.Objects.Where(g => g.name is "Enemy A" or "Enemy B").ToArray();

    protected static void DestroyEnemies() => Enemies.ToList().ForEach(g => UnityEngine.Object.Destroy(g));

    protected static GameObject EnemyBullet => EnemyPrefabs[0].GetComponent<ShipAttributes>().BulletPrefab;

    // What an earlier run left saved.
    protected static void Saved(params (string key, object value)[] prefs)
    {
        foreach ((string key, object value) in prefs)
        {
            if (value is int number)
            {
                PlayerPrefs.SetInt(key, number);
            }
            else
            {
                PlayerPrefs.SetString(key, (string)value);
            }
        }
    }

    // Starts the program and plays the commands; returns the last screen.
    protected static string Run(params string[] commands)
    {
        StringWriter output = new StringWriter();
        Program.Run(new StringReader(string.Join("\n", commands)), output);
        return Last(output);
    }

    // Plays on from where the program stands.
    protected static string More(params string[] commands)
    {
        StringWriter output = new StringWriter();
        foreach (string command in commands)
        {
            Program.Command(command, output);
        }
        return Last(output);
    }

    private static string Last(StringWriter output)
    {
        string all = output.ToString();
        return all.Substring(System.Math.Max(0, all.LastIndexOf("> ")));
    }

    // A game with no enemy about, so that only the test's own ships and shots meet.
    protected static void Quiet()
    {
        Run("click Start");
        UnityEngine.Object.FindObjectOfType<SpawnEnemies>().SetSpawningActive(false);
        DestroyEnemies();
        More("wait 0.1");
    }

    protected static GameObject Spawn(GameObject prefab, float x, float y, float speed = 0)
    {
        GameObject spawned = UnityEngine.Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);
        if (spawned.GetComponent<Rigidbody2D>() is Rigidbody2D body && speed != 0)
        {
            body.velocity = new Vector2(0, speed);
        }
        return spawned;
    }
}
