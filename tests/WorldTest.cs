using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The engine stand-in is one world: each test starts from an empty one, with empty PlayerPrefs,
/// no device account and the scenes that the host registers.
/// </summary>
public abstract class WorldTest
{
    static WorldTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "goalkeeper-tests-" + Environment.ProcessId + ".json"));
    }

    protected WorldTest()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Environment.SetEnvironmentVariable("GPGS_PLAYER", null);
        Environment.SetEnvironmentVariable("GPGS_PICTURE", null);
        Program.RegisterScenes();
    }

    /// <summary>
    /// Builds what the host builds, loads the scene and runs its first two frames.
    /// </summary>
    protected static void Start(string scene)
    {
        Program.BuildPersistentObjects();
        SceneManager.LoadScene(scene);
        Engine.RunFrames(2);
    }

    protected static T Find<T>(string name)
    {
        return Engine.FindAny(name).GetComponent<T>();
    }
}
