using System.Linq;
using UnityEngine;

/// <summary>
/// Starts the game afresh through the host, as a new player process would, and sends it the host's commands.
/// </summary>
public static class Play
{
    public static void NewStart(bool keepSave = false)
    {
        if (GameLoop.isLoaded) GameFacade.Instance.OnDestroyAllManager();
        Engine.Reset();
        GameLoop.isLoaded = false;
        if (!keepSave) PlayerPrefs.DeleteKey(Defines.SaveDataKey);
        Host.Start();
    }

    /// <summary>Runs the commands in order and returns what they printed.</summary>
    public static string Do(params string[] commands)
    {
        return string.Concat(commands.Select(Host.Execute));
    }

    /// <summary>From the title, a new game: the hub "wait" loaded through the loading screen.</summary>
    public static void ToHub()
    {
        NewStart();
        Do("tap btns/startBtn", "wait 3");
    }

    public static GameObject Find(string path)
    {
        return Host.Find(path);
    }
}
