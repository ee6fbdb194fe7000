using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Builds the start's arena and plays its frames at 60 a second, as the start does.</summary>
static class Play
{
    public static readonly string Prefs = Path.Combine(Path.GetTempPath(), "arena-tests", "prefs.txt");
    public static GameObject player;

    /// <summary>A new run of the game; quiet stops the enemy spawners.</summary>
    public static GameObject Arena(bool quiet = true, bool keepPrefs = false, int seed = 1)
    {
        PlayerPrefs.path = Prefs;
        if (!keepPrefs && File.Exists(Prefs))
            File.Delete(Prefs);
        Engine.Reset(seed);
        global::Arena.Register();
        Engine.LoadScene(global::Arena.Name);
        foreach (var spawner in new[] { "EnemySpawner", "BackUpSpawner", "BossTwoSpawner" })
            Find(spawner).SetActive(!quiet);
        player = GameObject.FindWithTag("Player");
        Frames(1);
        return player;
    }

    public static void Frames(int count, params KeyCode[] keys)
    {
        Input.Hold(keys);
        for (int i = 0; i < count; i++)
            Engine.Step(1 / 60f);
    }

    public static void Seconds(float seconds, params KeyCode[] keys) => Frames((int)Math.Ceiling(seconds * 60), keys);

    public static GameObject Find(string name) => Engine.FindAll(name).FirstOrDefault();
    public static int Count(string name) => Engine.FindAll(name).Length;

    /// <summary>Plays frames, holding the keys, until the condition holds; at most the given number.</summary>
    public static void Until(Func<bool> condition, int maxFrames = 20000, params KeyCode[] keys)
    {
        for (int i = 0; i < maxFrames && !condition(); i++)
            Frames(1, keys);
        Assert.True(condition());
    }
    public static string Text(string name) => Find(name).GetComponent<TextMeshPro>().text;
    public static Animator Anim(string name) => Find(name).GetComponent<Animator>();
    public static bool Shown(string name) => Find(name).activeInHierarchy;
    public static PlayerHealth Health => player.GetComponent<PlayerHealth>();
    public static KillCounter Kills => player.GetComponent<KillCounter>();

    /// <summary>One of the spawner's enemies (0 melee, 1 ranged) or bosses, placed at an offset from the player and turned by yaw.</summary>
    public static GameObject Enemy(int index, float x, float z, float yaw = 180, bool boss = false)
    {
        var spawner = Find("EnemySpawner").GetComponent<EnemySpawner>();
        var prefab = (boss ? spawner.boss : spawner.enemy)[index];
        return UnityEngine.Object.Instantiate(prefab, player.transform.position + new Vector3(x, 0, z), Quaternion.Euler(0, yaw, 0));
    }

    /// <summary>A melee enemy turned away, its body on the sword: the next contact kills it, and the score's pulse adds the point.</summary>
    public static void Kill()
    {
        var enemy = Enemy(0, 0, 1.3f, 0);
        float score = Kills.score;
        Until(() => enemy == null && Kills.score > score, 600);
    }
}
