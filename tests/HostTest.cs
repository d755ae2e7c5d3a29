/*
 * Test base in which each test gets a fresh temp file of saved values, vehicle 1 and a started
 * host scene, then sends commands and checks each reply.
 */
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a scene of the example host on the test's own saved values, and types the player's input.</summary>
public abstract class HostTest
{
    protected static void Start(string scene, int level = 1, string prefs = "")
    {
        string file = Path.GetTempFileName();
        // A compact prefs string such as "coins 50" becomes lines of key, tab and value, the
        // layout PlayerPrefs reads.
        File.WriteAllText(file, prefs.Replace(' ', '\t').Replace(',', '\n'));
        PlayerPrefs.path = file;
        GameEnums.currentVehicleNum = 1;
        Host.Start(scene, level);
    }

    protected static void Do(params string[] lines)
    {
        // A wait must reply "waited" and every other command must reply "ok".
        foreach (string line in lines) Assert.StartsWith(line.StartsWith("wait") ? "waited" : "ok", Host.Run(line));
    }

    protected static GameObject Get(string name) => Host.Find(name);
    protected static T Get<T>(string name) => Host.Find(name).GetComponent<T>();
    protected static bool Shown(string name) => Host.Find(name).activeInHierarchy;
    protected static bool Playing(string sound) => Get<AudioSource>(sound).isPlaying;
    protected static bool TruckHeld => GameManager.instance.myTruck.GetComponent<Rigidbody>().isKinematic;
}
