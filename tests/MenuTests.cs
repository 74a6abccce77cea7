/*
 * Checks the Menu scene, which is not loaded through a constructor here: defaults written on first
 * start, settings saved and restored, the shop, the menu wolf and bear calling in turn, random
 * ambient sounds, ad requests written to the console, and quitting. Each test advances frames
 * through Run and reads PlayerPrefs, UI objects or the audio sources. Calls records, frame by
 * frame, which of the two animal sounds is playing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void FirstStartWritesDefaultsAndTheSettingsAreSaved()
    {
        Run("frames 2");
        Assert.Equal(1, PlayerPrefs.GetInt("Firststart"));
        Assert.Equal(0.1f, PlayerPrefs.GetFloat("Speed"));
        Assert.Equal(1f, Get<UISlider>("Volume").value);

        // The settings are written to PlayerPrefs at once and are still shown after the menu is
        // reloaded.
        Run("slide Volume 0.4", "set WailOn off", "set EffectOn off", "frames 1");
        Assert.Equal(0.4f, PlayerPrefs.GetFloat("Volume"));
        Assert.Equal(0.4f, AudioListener.volume);
        Assert.Equal(0, PlayerPrefs.GetInt("Wail"));
        Assert.Equal(0, PlayerPrefs.GetInt("Effect"));

        string screen = Run("load Menu", "frames 1", "show");
        Assert.Contains("slider Volume: 0.40", screen);
        Assert.Contains("sprite WailOff", screen);
        Assert.DoesNotContain("sprite WailOn", screen);
    }

    [Fact]
    public void TheShopSpendsTheSavedScoreAndRefusesWhatItCannotSell()
    {
        Run("frames 1");
        PlayerPrefs.SetInt("Score", 250);
        // Speed already at 1 cannot be bought, so only Health and Attack sell: two purchases take
        // 100 of 250, and each upgrade becomes 0.1.
        PlayerPrefs.SetFloat("Speed", 1);
        Run("load Menu", "frames 1", "click Health buy", "click Attack buy", "click Speed buy");
        Assert.Equal(150, PlayerPrefs.GetInt("Score"));
        Assert.Equal("150", Get<UILabel>("Score").text);
        Assert.Equal(0.1f, Get<UISprite>("HealthFill").fillAmount, 3);
        Assert.Equal(0.1f, PlayerPrefs.GetFloat("Health"), 3);
        Assert.Equal(0.1f, PlayerPrefs.GetFloat("Attack"), 3);
        Assert.Equal(1f, PlayerPrefs.GetFloat("Speed"));
    }

    /// <summary>Which of the wolf's and the bear's sounds play, frame by frame.</summary>
    List<string> Calls(int frames)
    {
        var heard = new List<string>();
        for (int i = 0; i < frames; i++)
        {
            Run("frames 1");
            string wolf = Get<AudioSource>("MenuWolf").isPlaying ? "howl" : "", bear = Get<AudioSource>("MenuBear").isPlaying ? "roar" : "";
            heard.Add(wolf + bear);
        }
        return heard;
    }

    [Fact]
    public void TheMenuWolfAndBearCallInTurnWhileWailIsOn()
    {
        List<string> heard = Calls(2000);
        Assert.Contains("howl", heard);
        Assert.Contains("roar", heard);
        // No frame has both sounds at once.
        Assert.DoesNotContain("howlroar", heard);
        Assert.Contains("howl", Get<Animation>("MenuWolf").Playing);

        // 300 frames let any call already playing end before the 1000 silent frames are checked.
        Run("set WailOn off", "frames 300");
        Assert.All(Calls(1000), h => Assert.Equal("", h));
    }

    [Fact]
    public void AmbientSoundsPlayAtRandom()
    {
        var heard = new HashSet<string>();
        for (int i = 0; i < 4000; i++)
        {
            Run("frames 1");
            AudioClip playing = Get<AudioSource>("Ambient").Playing;
            if (playing != null) heard.Add(playing.name);
        }
        Assert.True(heard.Count >= 2, string.Join(",", heard));
    }

    [Fact]
    public void AnAdIsAskedForEveryFiveSeconds()
    {
        var console = new StringWriter();
        TextWriter old = Console.Out;
        // Console output is captured, and the finally restores it even when Run throws.
        Console.SetOut(console);
        try { Run("frames 510"); }
        finally { Console.SetOut(old); }
        string log = console.ToString();
        Assert.Contains("onModuleCached:inapp", log);
        // Splitting on the line and subtracting one counts its occurrences: exactly two ad
        // requests in 510 frames.
        Assert.Equal(2, log.Split("Reclama" + Environment.NewLine).Length - 1);
        Assert.Contains("onModuleLoaded:inapp", log);
        Assert.Contains("onModuleClosed:inapp", log);
    }

    [Fact]
    public void QuitEndsTheGame()
    {
        Run("frames 1", "click Quit exit", "frames 10");
        Assert.True(PlayerLoop.quit);
        // Time stops at 0.02, so the 10 frames after the quit do not advance it.
        Assert.Equal(0.02f, Time.time, 3);
    }
}
