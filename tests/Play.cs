// Plays the game through host/ as a player types it, with PlayerPrefs in a temporary file.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
    readonly string prefs = Path.GetTempFileName();

    // Starts the game from saved progress given as "key=value" words.
    protected string Boot(string saved = "")
    {
        File.WriteAllText(prefs, saved.Replace(' ', '\n'));
        Environment.SetEnvironmentVariable("PLAYERPREFS", prefs);
        return Capture(Program.Boot);
    }

    // A script's exception fails the test.
    protected static string Run(params string[] lines)
    {
        string output = Capture(() => Array.ForEach(lines, Program.Run));
        Assert.DoesNotContain("Exception in", output);
        return output;
    }

    static string Capture(Action action)
    {
        var output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    // The line that "show PATH" prints for the object, or null when it isn't shown.
    protected static string Seen(string path)
    {
        string[] lines = Run("show " + path).Split('\n');
        return lines[0].StartsWith("Scene") ? lines[1] : null;
    }

    protected static int Count(string path, string name)
    {
        return Run("show " + path).Split('\n').Count(l => l.Trim().StartsWith(name + " "));
    }

    protected static string Scene => Engine.sceneName;

    protected string Saved => File.ReadAllText(prefs);

    // From a fresh start on the saved progress to the Start screen of the level.
    protected void Enter(int level, string saved = "level=2")
    {
        Boot(saved);
        Run(Scene == "Main" ? "call MainMenu StartButtonPressed" : "call Canvas goHome");
        Run("call Canvas/MenuPanel/" + (GameObject.Find("MenuPanel").transform.childCount - 1 - level) + " clicked");
    }

    protected static int[] Target(int level)
    {
        return (int[])GameObject.Find("GameController").GetComponent<GameControllerScript>().Levels[level]["target"];
    }

    // From the Start screen: builds the cells (layer by layer, 0 = empty) by clicking the grids.
    protected static void Build(int[] cells)
    {
        Run("call Canvas BuildButtonPressed");
        int shown = cells.Length / 9 - 1;
        for (int i = 0; i < cells.Length; i++)
        {
            if (cells[i] != 0 && i / 9 != shown)
                Run("click Blueprint(Clone)/" + ((shown = i / 9) + 1));
            for (int c = 0; c < cells[i]; c++)
                Run("click Blueprint(Clone)/0/" + i % 9);
        }
    }

    public void Dispose()
    {
        File.Delete(prefs);
    }
}
