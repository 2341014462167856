using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

// The start: makes the opening scene, runs the frame loop and reads commands, one a line:
//   wait SECONDS | press OBJECT METHOD [ARG] | key KEYCODE | state
// Options: --prefs FILE keeps the prefs between runs; --editor runs as the editor's play mode.
public static class Program
{
    private static OpeningScene scene;

    public static int Main(string[] args)
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--editor")
                Application.isEditor = true;
            else if (args[i] == "--prefs" && i + 1 < args.Length)
                PlayerPrefs.file = args[++i];
        }
        var server = new SelfAdsServer();
        Environment.SetEnvironmentVariable("CITY2017_SELFADS_URL", server.SettingsUrl);

        scene = new OpeningScene();
        Player.Step();
        scene.dailyBonus.CheckBonus();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
                continue;
            Console.WriteLine("> " + line.Trim());
            try
            {
                Run(words);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + (e is TargetInvocationException ? e.InnerException : e).Message);
            }
        }
        server.Dispose();
        return 0;
    }

    private static void Run(string[] words)
    {
        switch (words[0])
        {
            case "wait":
                Player.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "press":
                Press(words[1], words[2], words.Length > 3 ? words[3] : null);
                Player.Step();
                break;
            case "key":
                Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                Player.Step();
                break;
            case "state":
                PrintState();
                break;
            default:
                Console.WriteLine("unknown command: " + words[0] + " (wait, press, key, state)");
                break;
        }
    }

    // What a UI button does: calls the public method on the named object's behaviours; as a button
    // can, it reaches the scene's screens while they are hidden (the pause screen).
    private static void Press(string objectName, string methodName, string arg)
    {
        var screens = typeof(OpeningScene).GetFields().Select(f => f.GetValue(scene)).OfType<MonoBehaviour>().Where(b => b);
        var targets = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Concat(screens).Distinct().Where(b => b.gameObject.name == objectName).ToList();
        if (targets.Count == 0)
            throw new ArgumentException("no active object " + objectName);
        bool called = false;
        foreach (MonoBehaviour b in targets)
        {
            MethodInfo method = b.GetType().GetMethods().FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == (arg == null ? 0 : 1))
                ?? b.GetType().GetMethods().FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == 1 && m.GetParameters()[0].IsOptional);
            if (method == null)
                continue;
            ParameterInfo[] ps = method.GetParameters();
            object[] values = ps.Length == 0 ? null : new[] { arg == null ? ps[0].DefaultValue : Convert.ChangeType(arg, ps[0].ParameterType, CultureInfo.InvariantCulture) };
            method.Invoke(b, values);
            called = true;
        }
        if (!called)
            throw new ArgumentException(objectName + " has no method " + methodName);
    }

    private static void PrintState()
    {
        Console.WriteLine("wallet: " + City2017DataStore.GetWallet().ToString("#,##0") + ", fuel: " + City2017CarSettings.GetFuel().ToString("0.#")
            + ", condition: " + City2017CarSettings.GetCondition().ToString("0.#") + ", car: " + City2017CarSettings.GetCarStatus());
        string[] screens = { "DailyBonus", "Start", "SteeringSelect", "HUD", "Pause", "Summary", "Fuel", "Service", "Assistance" };
        var active = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Select(b => b.gameObject.name).Distinct().Where(screens.Contains);
        Console.WriteLine("screens: " + string.Join(", ", active));
    }
}
