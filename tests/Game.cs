using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the start does, in a save folder of its own, and drives it with the start's commands.
public sealed class Game : IDisposable
{
    public readonly string Folder = Path.Combine(Path.GetTempPath(), "mechanism-" + Guid.NewGuid());

    public Game()
    {
        Directory.CreateDirectory(Folder);
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Folder);
        Restart();
    }

    public void Restart()
    {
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

    public GameObject this[string name] => Scenes.Find(name);

    public T Get<T>(string name) where T : class => Scenes.Find(name).GetComponent<T>();

    public void Dispose()
    {
        Host.Quit();
        Directory.Delete(Folder, true);
    }
}
