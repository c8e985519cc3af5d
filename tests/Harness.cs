using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a new game: an empty scene, the statics of the game and the stand-ins as they
/// were before any test ran, and PlayerPrefs in a new temporary folder.</summary>
public static class Harness
{
    static List<KeyValuePair<FieldInfo, object>> s_Statics;

    public static void Start(bool scene = true)
    {
        if (s_Statics == null) s_Statics = Snapshot();
        else foreach (KeyValuePair<FieldInfo, object> kv in s_Statics) kv.Key.SetValue(null, kv.Value);
        Engine.Reset();
        string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        PlayerPrefs.UseFolder(dir);
        if (scene) { Host.BuildScene(); Engine.Step(0.2f); }
    }

    /// <summary>Starts the game again on the same PlayerPrefs, as a later start of the host does.</summary>
    public static void Restart()
    {
        string dir = PlayerPrefs.Folder;
        foreach (KeyValuePair<FieldInfo, object> kv in s_Statics) kv.Key.SetValue(null, kv.Value);
        Engine.Reset();
        PlayerPrefs.UseFolder(dir);
        Host.BuildScene(); Engine.Step(0.2f);
    }

    static List<KeyValuePair<FieldInfo, object>> Snapshot()
    {
        List<KeyValuePair<FieldInfo, object>> list = new List<KeyValuePair<FieldInfo, object>>();
        foreach (Assembly a in new[] { typeof(Global).Assembly, typeof(GameObject).Assembly })
            foreach (Type t in a.GetTypes())
            {
                if (t.IsGenericTypeDefinition) continue;
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsLiteral) list.Add(new KeyValuePair<FieldInfo, object>(f, f.GetValue(null)));
            }
        return list;
    }

    /// <summary>An active form by its prefab name.</summary>
    public static T Form<T>(string name) where T : Component
    {
        GameObject go = Host.Find(name);
        return go == null ? null : go.GetComponent<T>();
    }
}
