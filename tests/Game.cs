using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the start does, in a save folder of its own, and drives it with the start's commands.
public sealed class Game : IDisposable
{
    /// <summary>
    /// Each game gets its own folder, so saves from different runs never mix.
    /// </summary>
    public readonly string Folder = Path.Combine(Path.GetTempPath(), "mechanism-" + Guid.NewGuid());

    public Game()
    {
        Directory.CreateDirectory(Folder);
        // This is set before the first start, so the save files land in Folder.
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Folder);
        Restart();
    }

    public void Restart()
    {
        // The previous game quits before the scenes are registered and started again.
        Host.Quit();
        Scenes.Register();
        Host.Start("Main_Menu");
        Host.Step();
    }

    public string Do(params string[] commands)
    {
        string output = "";
        foreach (string command in commands) output += Program.Run(command);
        return output;
    }

    // From the main menu into the level of the saved chapter.
    public void Level() => Do("click Continue", "wait 0.1");

    public Transform Player => this["Player"].transform;

    // Walks along z with the Vertical axis until the player reaches z, then lets go.
    public void WalkTo(float z)
    {
        float direction = z > Player.position.z ? 1 : -1;
        Do($"axis Vertical {direction}");
        // At most 2000 × 0.02 = 40 s of game time. The walk also stops once player input is turned
        // off.
        for (int i = 0; i < 2000 && (z - Player.position.z) * direction > 0 && Player_Movement.UserInput; i++) Do("wait 0.02");
        Do("axis Vertical 0", "wait 0.1");
    }

    // Sets the player down at z, to start a walk there.
    public void Place(float z) => Player.position = new Vector3(0, 4.31f, z);

    public GameObject this[string name] => Scenes.Find(name);

    /// <summary>
    /// Throws NullReferenceException when no object has that name.
    /// </summary>
    public T Get<T>(string name) where T : class => Scenes.Find(name).GetComponent<T>();

    public void Dispose()
    {
        Host.Quit();
        Directory.Delete(Folder, true);
    }
}
