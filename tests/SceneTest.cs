using System.IO;
using System.Linq;
using UnityEngine;

// The scripts share static state (PlayerPrefs, the race counters, Weapon.fireOccur).
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a new scene with empty PlayerPrefs and no input, and reads what the stand-in writes to the console.
public abstract class SceneTest
{
    protected readonly StringWriter console = new StringWriter();

    protected SceneTest()
    {
        Application.LoadLevel("Test");
        PlayerPrefs.DeleteAll();
        Input.touches = new Touch[0];
        Time.timeScale = 1;
        Screen.width = 1024;
        Screen.height = 768;
        System.Console.SetOut(console);
    }

    // The console lines of one frame.
    protected string[] Frame(float seconds = 0.02f)
    {
        console.GetStringBuilder().Clear();
        Engine.Frame(seconds);
        return console.ToString().Split('\n').Select(l => l.Trim()).ToArray();
    }
}
