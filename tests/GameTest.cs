// Shared set-up for the tests: a fresh stand-in engine and the game's static flags as at launch,
// and small builders for the objects a scene would hold.
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
    protected GameTest()
    {
        Engine.Reset();
        Exit.stopAtLoading = true;
        Exit.stopExitPopUp = false;
        Pause.pauseClicked = true;
        MyConstants.CHARACTER_INT = 1;
        SoundController._instance = null;
        AdsController._instance = null;
        Fade._instance = null;
    }

    /// <summary>An object under parent; built inactive, so that a scene's fields can be set before Awake and OnEnable.</summary>
    protected static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        go.SetActive(active);
        if (parent != null) go.transform.SetParent(parent.transform);
        return go;
    }

    /// <summary>A component added to an inactive object, its fields set, then the object activated.</summary>
    protected static T Add<T>(GameObject go, Action<T> setup = null) where T : Component
    {
        bool active = go.activeSelf;
        go.SetActive(false);
        T c = go.AddComponent<T>();
        setup?.Invoke(c);
        go.SetActive(active);
        return c;
    }

    /// <summary>The sound controller with an AudioSource in each of its fields, as the launch scene holds it.</summary>
    protected static SoundController Sounds()
    {
        return Add<SoundController>(new GameObject("SoundController"), s =>
        {
            foreach (FieldInfo f in typeof(SoundController).GetFields())
            {
                if (f.FieldType == typeof(AudioSource)) f.SetValue(s, Make(f.Name, s.gameObject).AddComponent<AudioSource>());
            }
        });
    }

    protected static AdsController Ads() { return new GameObject("AdsController").AddComponent<AdsController>(); }
}
