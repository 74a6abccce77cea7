using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh start of the example's host, with its own prefs file, driven by typed commands.</summary>
public abstract class Play : IDisposable
{
    readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
    readonly StringWriter screen = new StringWriter();
    protected readonly Host Host;

    protected Play() { Host = new Host(prefs, 1, screen); }

    public void Dispose() { File.Delete(prefs); }

    /// <summary>Runs the commands and returns what they printed.</summary>
    protected string Run(params string[] commands)
    {
        screen.GetStringBuilder().Clear();
        foreach (string c in commands) Host.Run(c);
        return screen.ToString();
    }

    protected static GameObject Obj(string name) { return Host.Any(name); }
    protected static T Get<T>(string name) where T : class { return Host.Any(name).GetComponent<T>(); }
    protected static GameObject Wolf { get { return Obj("Wolf"); } }

    /// <summary>The active clones of one kind of animal.</summary>
    protected static GameObject[] Animals(string kind)
    {
        return PlayerLoop.Objects.Where(g => g.name == kind + "(Clone)" && g.activeSelf).ToArray();
    }

    /// <summary>Puts an object where a user would have walked it, turned to a heading.</summary>
    protected static void Place(GameObject g, float x, float z, float heading = 0)
    {
        g.transform.position = new Vector3(x, 0, z);
        g.transform.rotation = Quaternion.Euler(0, heading, 0);
    }

    /// <summary>Puts the first active animal of a kind just in front of the wolf, which stands at
    /// the origin facing north.</summary>
    protected static GameObject InFront(string kind, float distance = 1.5f)
    {
        GameObject animal = Animals(kind)[0];
        Place(Wolf, 0, 0);
        Place(animal, 0, distance, 180);
        return animal;
    }

    /// <summary>One press and release of q: one bite.</summary>
    protected void Bite() { Run("key q down", "frames 1", "key q up", "frames 1"); }

    /// <summary>Bites the animal in front with q until it dies, then lets it fall through and
    /// respawn.</summary>
    protected void Kill(string kind)
    {
        GameObject animal = InFront(kind);
        var health = animal.GetComponent<HealthEnemy>();
        while (health.healthEnemy > 0) Bite();
        for (int i = 0; i < 400 && Distance(animal, Wolf) < 30; i++) Run("frames 1");
        Run("frames 2");
    }

    protected static float Distance(GameObject a, GameObject b) { return (a.transform.position - b.transform.position).magnitude; }
}
