// Starts the example's scenes for a test, steps them with keys held, and keeps what they report.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    public static readonly List<string> Log = new List<string>();

    public static void Start(int scene, int seed = 1)
    {
        Host.Reset();
        Log.Clear();
        Host.Report = Log.Add;
        Scenes.Register();
        Random.InitState(seed);
        Host.Start(scene);
    }

    public static void Run(float seconds, params KeyCode[] keys)
    {
        Host.Hold(keys);
        Host.Run(seconds);
    }

    // Steps frame by frame until done, for at most the given number of frames.
    public static bool Steps(int frames, System.Func<bool> done)
    {
        for (int i = 0; i < frames && !done(); i++)
        {
            Run(0.02f);
        }
        return done();
    }

    public static GameObject Object(string name)
    {
        foreach (Transform found in Host.Live<Transform>())
        {
            if (found.gameObject.name == name)
            {
                return found.gameObject;
            }
        }
        return null;
    }

    public static T Find<T>() where T : Component
    {
        List<T> found = Host.Live<T>();
        return found.Count > 0 ? found[0] : null;
    }

    public static int Count(string line)
    {
        return Log.FindAll(entry => entry == line).Count;
    }

    public static float Value(FMOD.Studio.ParameterInstance parameter)
    {
        float value;
        parameter.getValue(out value);
        return value;
    }
}
