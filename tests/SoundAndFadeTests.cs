// The sound controller, the fade overlay and the loading screens.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SoundAndFadeTests : GameTest
{
    [Fact]
    public void EachEffectPlaysItsOwnSourceOnlyWhileEffectsAreOnAndMusicOnlyWhileMusicIsOn()
    {
        SoundController sounds = Sounds();
        Engine.Step();
        // Every AudioSource under the controller; each effect method must start exactly one of
        // them.
        AudioSource[] sources = sounds.GetComponentsInChildren<AudioSource>();
        // Reflects the public methods whose names start with the prefix and end in Sound, so any
        // new Play or Stop method of that form is covered without changing the test.
        IEnumerable<MethodInfo> Effects(string prefix) { return typeof(SoundController).GetMethods().Where(m => m.Name.StartsWith(prefix) && m.Name.EndsWith("Sound")); }
        var heard = new HashSet<AudioSource>();
        foreach (MethodInfo play in Effects("Play"))
        {
            // After the S key and a frame, a play call must leave every source silent. After D and
            // a frame, it must start exactly one.
            Input.PressKey(KeyCode.S);
            Engine.Step();
            play.Invoke(sounds, null);
            Assert.DoesNotContain(sources, source => source.isPlaying);
            Input.PressKey(KeyCode.D);
            Engine.Step();
            play.Invoke(sounds, null);
            AudioSource played = Assert.Single(sources, source => source.isPlaying);
            // Add returns false if two play methods share a source; the method name becomes the
            // failure message.
            Assert.True(heard.Add(played), play.Name);
            played.Stop();
        }
        sounds.PlayGermsKillingPuchukSound();
        Assert.True(sounds._killingGermsPuchuk.isPlaying);
        Assert.False(sounds._cream.isPlaying);
        // Music stays off until EnableBgMusic, which also leaves KEY_SOUND stored as true.
        sounds.PlayBgMusic();
        Assert.False(sounds._bgMusic.isPlaying);
        sounds.EnableBgMusic();
        Assert.True(sounds._bgMusic.isPlaying && MyUtils.GetBool(MyConstants.KEY_SOUND));

        foreach (MethodInfo stop in Effects("Stop"))
        {
            // With all sources playing, each stop method must silence exactly one.
            foreach (AudioSource source in sources) source.Play();
            stop.Invoke(sounds, null);
            Assert.Single(sources, source => !source.isPlaying);
        }

        // After a scene load, the same controller is still the only one and is still the static
        // instance.
        SceneManager.LoadScene("MainMenu");
        Engine.Step();
        Assert.Same(sounds, Object.FindObjectOfType<SoundController>());
        Assert.Same(sounds, SoundController._instance);
    }

    [Fact]
    public void FadeClearsFromBlackAtStartAndFadesInOutAndBoth()
    {
        Image image = Make("Fade").AddComponent<Image>();
        Fade fade = image.gameObject.AddComponent<Fade>();
        float Alpha() { return image.canvasRenderer.GetAlpha(); }
        // Halfway through the opening fade the alpha is around 0.5; by 2.1 s the image is disabled
        // and clear.
        Engine.Run(1f);
        Assert.InRange(Alpha(), 0.4f, 0.6f);
        Engine.Run(1.1f);
        Assert.False(image.enabled);
        Assert.Equal(0f, Alpha());

        fade.FadeIn();
        Assert.True(image.enabled);
        Assert.Equal(0f, Alpha());
        Engine.Run(1.1f);
        Assert.Equal(1f, Alpha());
        fade.FadeOut();
        Engine.Run(1.1f);
        Assert.False(image.enabled);
        Assert.Equal(0f, Alpha());

        // Both ways in one call: opaque after 1.1 s, disabled and clear after 2.3 s.
        fade.FadeInFadeOut();
        Engine.Run(1.1f);
        Assert.True(image.enabled);
        Assert.Equal(1f, Alpha());
        Engine.Run(1.2f);
        Assert.False(image.enabled);
        Assert.Equal(0f, Alpha());
    }

    [Fact]
    public void LoadingHidesItselfAfterFiveSecondsAndTheBarFillsToOneAndStops()
    {
        GameObject loading = Make("Loading");
        loading.AddComponent<Loading>();
        Image bar = Make("Bar").AddComponent<Image>();
        bar.fillAmount = 0f;
        Add<LoadingManager>(Make("LoadingManager"), m => m.TeethFillingImage = bar);
        // At 2 s the bar is part filled. At 4.8 s it is full and the loading object still shows;
        // by 5.1 s it is hidden, and a value written after the fill stopped stays as written.
        Engine.Run(2f);
        Assert.InRange(bar.fillAmount, 0.3f, 0.9f);
        Engine.Run(2.8f);
        Assert.True(loading.activeSelf);
        Assert.Equal(1f, bar.fillAmount);
        bar.fillAmount = 0.5f; // the filling has stopped, so nothing raises it again
        Engine.Run(0.3f);
        Assert.Equal(0.5f, bar.fillAmount);
        Assert.False(loading.activeSelf);
    }
}
