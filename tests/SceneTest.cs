using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Does the host's part for the tests: each test starts from an empty scene with the game's static
// state as it was at load, makes objects with their serialized fields set as the scene would,
// steps frames and reads the log.
public abstract class SceneTest : IDisposable
{
    private static readonly List<KeyValuePair<FieldInfo, object>> statics = Snapshot();
    private const string NothingListens = "http://127.0.0.1:9/selfad/AdSettings.php";
    protected readonly List<string> log = new List<string>();

    protected SceneTest()
    {
        Player.Reset();
        Environment.SetEnvironmentVariable("CITY2017_SELFADS_URL", NothingListens);
        foreach (var pair in statics)
            pair.Key.SetValue(null, pair.Value);
        Application.logMessageReceived += OnLog;
    }

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        Player.Reset();
    }

    private void OnLog(string condition, string stackTrace, LogType type)
    {
        log.Add(type == LogType.Exception ? "Exception: " + condition : condition);
    }

    private static List<KeyValuePair<FieldInfo, object>> Snapshot()
    {
        var list = new List<KeyValuePair<FieldInfo, object>>();
        foreach (Type t in typeof(City2017GUIDailyBonus).Assembly.GetTypes())
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!f.IsInitOnly && !f.IsLiteral)
                    list.Add(new KeyValuePair<FieldInfo, object>(f, f.GetValue(null)));
            }
        }
        return list;
    }

    // Sets fields by name, as the scene's serialized values: Set(obj, "field", value, ...).
    protected static T Set<T>(T target, params object[] fieldValues)
    {
        return OpeningScene.Set(target, fieldValues);
    }

    protected static object Get(object target, string field)
    {
        return OpeningScene.Field(target, field).GetValue(target);
    }

    // A new object holding T, its fields set.
    protected static T Make<T>(string name, params object[] fieldValues) where T : Component
    {
        return Set(new GameObject(name).AddComponent<T>(), fieldValues);
    }

    protected static GameObject UI(string name, Transform parent = null)
    {
        return OpeningScene.UI(name, parent ? parent.gameObject : null);
    }

    protected static Text Label(string name, Transform parent = null)
    {
        return UI(name, parent).AddComponent<Text>();
    }

    protected static Image Picture(string name, Transform parent = null)
    {
        return UI(name, parent).AddComponent<Image>();
    }

    protected static void Run(float seconds)
    {
        Player.Run(seconds);
    }

    // Steps frames until the condition holds (real time passes for downloads), at most limit seconds of real time.
    protected static void RunUntil(Func<bool> condition, double limit = 10)
    {
        DateTime end = DateTime.UtcNow.AddSeconds(limit);
        while (!condition() && DateTime.UtcNow < end)
            Player.Step();
    }

    protected bool Logged(string text)
    {
        return log.Contains(text);
    }

    protected IEnumerable<string> Exceptions()
    {
        return log.Where(l => l.StartsWith("Exception: "));
    }
}
