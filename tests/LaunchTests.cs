/*
 * Runs the splash against a fresh engine. On a first launch it must save the default settings,
 * then move from build index 0 to index 1 once four seconds have passed. A later launch must keep
 * any settings the player has changed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LaunchTests : GameTest
{
    [Fact]
    public void SplashSavesTheDefaultsAndAsksForTheMainMenuAfterFourSeconds()
    {
        Sounds();
        Ads();
        new GameObject("SplashManager").AddComponent<SplashManager>();

        // At 3.9 s, just under the four-second wait, the scene must still be index 0 while the
        // defaults are already saved.
        Engine.Run(3.9f);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.True(MyUtils.GetBool(MyConstants.KEY_SOUND));
        Assert.True(MyUtils.GetBool(MyConstants.SFX_KEY_SOUND));
        Assert.Equal(1, MyUtils.GetInt(MyConstants.SELECTED_CHARACTER));
        Assert.True(MyUtils.GetBool(MyConstants.UNLOCK_CHAR_1));

        Engine.Run(0.2f);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.NotNull(Object.FindObjectOfType<SoundController>());
        Assert.Null(Object.FindObjectOfType<SplashManager>());

        MyUtils.SetBool(MyConstants.KEY_SOUND, false);
        MyUtils.SetInt(MyConstants.SELECTED_CHARACTER, 3);
        new GameObject("SplashManager").AddComponent<SplashManager>(); // the next launch keeps the player's choices
        Engine.Step();
        Assert.False(MyUtils.GetBool(MyConstants.KEY_SOUND));
        Assert.Equal(3, MyUtils.GetInt(MyConstants.SELECTED_CHARACTER));
    }
}
