using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game as the start does, each start as a new process: every static of the game and the
/// engine back to its first value, the printed lines captured.
/// </summary>
static class Game
{
    public static StringWriter output;

    /// <summary>A first start: its own PlayerPrefs file holding prefs (key, value pairs).</summary>
    public static void start(DateTime? now = null, string switches = null, params object[] prefs)
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS", Path.GetTempFileName());
        restart(now, switches, prefs);
    }

    /// <summary>A next start against the same PlayerPrefs file; now is the game's clock before the Lobby loads.</summary>
    public static unsafe void restart(DateTime? now = null, string switches = null, params object[] prefs)
    {
        foreach (Type t in new[] { typeof(GameBean), typeof(GameObject) }.SelectMany(k => k.Assembly.GetTypes()).Where(t => !t.ContainsGenericParameters))
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral && !f.IsInitOnly))
                f.SetValue(null, null);
            // Reflection's Invoke does not run a type initializer twice; a call through its pointer does.
            if (t.TypeInitializer != null) ((delegate*<void>)t.TypeInitializer.MethodHandle.GetFunctionPointer())();
        }
        Environment.SetEnvironmentVariable("TR_SWITCHES", switches);
        for (int i = 0; i < prefs.Length; i += 2)
            PlayerPrefs.SetString((string)prefs[i], prefs[i + 1] is DateTime d ? d.Ticks + "" : prefs[i + 1] + "");
        Console.SetOut(output = new StringWriter());
        Scenes.register();
        SceneManager.LoadScene("Bootstrap");
        while (!FrameworkInit.instance) Engine.frame();
        if (now != null) FrameworkInit.nowTime = now.Value;
        Program.settle();
    }

    public static void input(params string[] lines)
    {
        foreach (string line in lines) Program.input(line);
    }

    public static int printed(string line) => output.ToString().Split(Environment.NewLine).Count(l => l == line);

    public static T find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
}
