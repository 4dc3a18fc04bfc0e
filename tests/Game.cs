using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the game through the player, in a data folder of its own. The engine stand-in and the
/// game's static fields are reset first, so no test depends on another.
/// </summary>
public sealed class Game : IDisposable
{
    public static readonly string Root = FindRoot();
    public static readonly string Server = new Uri(Path.Combine(Root, "stubs", "moregames") + "/").AbsoluteUri;
    public readonly string Data = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
    readonly StringWriter output = new StringWriter();
    public readonly GamePlayer Player;

    public Game(string server = null, int width = 720, int height = 1280)
    {
        ResetStatics();
        Player = new GamePlayer(Data, width, height, server ?? Server, Path.Combine(Root, "src", "Resources"), output);
    }

    static string FindRoot()
    {
        for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
            if (Directory.Exists(Path.Combine(dir.FullName, "src", "Resources"))) return dir.FullName;
        throw new DirectoryNotFoundException("src/Resources");
    }

    static readonly Dictionary<FieldInfo, object> firstValues = typeof(GlavnaBiranje).Assembly.GetTypes()
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));

    /// <summary>The game's statics back to their first values, as in a new process; collections start empty again.</summary>
    static void ResetStatics()
    {
        foreach (var (field, value) in firstValues)
            field.SetValue(null, value is System.Collections.ICollection ? Activator.CreateInstance(field.FieldType) : value);
    }

    public string Log => output.ToString();
    public List<string> Android => AndroidJavaObject.calls;
    public List<string> Opened => Application.openedURLs;

    /// <summary>Runs player commands; each must be understood and find its object.</summary>
    public Game Do(params string[] commands)
    {
        foreach (string c in commands) Assert.True(Player.Execute(c), c + "\n" + Tail());
        return this;
    }

    string Tail() => string.Join("\n", Log.Split('\n').TakeLast(30));

    public GameObject Obj(string path) => GamePlayer.Find(path) ?? throw new Xunit.Sdk.XunitException("no object " + path);
    public T Get<T>(string path) => Obj(path).GetComponent<T>();
    public bool Active(string path) => Obj(path).activeInHierarchy;
    public T Script<T>() where T : Component => Engine.AllObjects().Select(g => g.GetComponent<T>()).First(c => c != null);

    /// <summary>From the start to the main menu with its intro slide done.</summary>
    public Game ToMenu()
    {
        Player.Start();
        return Do("wait 4.5");
    }

    /// <summary>Straight to the dress-up scene with that character, as the loading screen leaves it.</summary>
    public Game ToPlay(int character = 0)
    {
        ButtonManager.redBrojLika = character;
        Engine.LoadScene("ScenaPlay");
        return Do("wait 1.5");
    }

    public void Dispose()
    {
        try { Directory.Delete(Data, true); } catch (IOException) { }
    }
}
