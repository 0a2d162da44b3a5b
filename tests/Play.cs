using UnityEngine;
using Xunit;

// The stand-in is static state: one scene and one set of prefs.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a scene through the host's builders, with the prefs a test sets first.</summary>
static class Play
{
    public static void Fresh()
    {
        PlayerPrefs.DeleteAll();
        AudioListener.pause = false;
    }

    /// <summary>Loads the scene and runs its first frame, in which Start runs.</summary>
    public static void Open(string scene)
    {
        Scenes.Load(scene);
        Engine.Frame(Scenes.Step);
    }

    public static T Find<T>()
    {
        return (T)(object)UnityEngine.Object.FindObjectOfType(typeof(T));
    }

    public static T On<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }
}
