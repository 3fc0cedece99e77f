// The start: plays the host's part for the launch scene. It builds the objects that scene holds
// (SoundController with an AudioSource in each of its fields, AdsController, SplashManager), runs
// about five seconds of frames, and prints the log, the flags that were saved and the scene that
// the game asked for.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        var sound = new GameObject("SoundController");
        SoundController controller = sound.AddComponent<SoundController>();
        foreach (FieldInfo field in typeof(SoundController).GetFields())
        {
            if (field.FieldType != typeof(AudioSource)) continue;
            var source = new GameObject(field.Name);
            source.transform.SetParent(sound.transform);
            field.SetValue(controller, source.AddComponent<AudioSource>());
        }
        new GameObject("AdsController").AddComponent<AdsController>();
        new GameObject("SplashManager").AddComponent<SplashManager>();

        Engine.Run(5f);

        Console.WriteLine("Log: " + string.Join(" | ", Engine.log));
        Console.WriteLine("Music on: " + MyUtils.GetBool(MyConstants.KEY_SOUND));
        Console.WriteLine("Sound effects on: " + MyUtils.GetBool(MyConstants.SFX_KEY_SOUND));
        Console.WriteLine("Selected character: " + MyUtils.GetInt(MyConstants.SELECTED_CHARACTER));
        Console.WriteLine("Character 1 unlocked: " + MyUtils.GetBool(MyConstants.UNLOCK_CHAR_1));
        Console.WriteLine("Scene asked for: build index " + SceneManager.GetActiveScene().buildIndex);
    }
}
