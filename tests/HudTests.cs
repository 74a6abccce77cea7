/*
 * Checks the wolf's HUD and the screens around it, each test starting from a freshly loaded Game:
 * the health label and bar, the blood overlay and regeneration after a bite, the death sequence,
 * the enemy panels, and the pause, restart, exit and again buttons. BittenByABear sets up a single
 * bear bite, and the tests read the result through the show text and UI sprite fields. Saved
 * values in PlayerPrefs are set before a reload where the test needs an upgrade or a score.
 */
using UnityEngine;
using Xunit;

public class HudTests : Play
{
    public HudTests() { Run("frames 1", "load Game", "frames 2"); }

    /// <summary>
    /// Looked up on every read, so it finds the wolf of whichever scene was loaded last.
    /// </summary>
    static HealthWolf Health { get { return Get<HealthWolf>("Wolf"); } }

    /// <summary>A bear just in front of the wolf, facing it, until it has bitten once.</summary>
    void BittenByABear()
    {
        GameObject bear = InFront("BEAR", 1.8f);
        int before = Health.healthwolf;
        // Waits at most 200 frames for health to drop; moving the bear 150 away afterwards keeps
        // it to one bite.
        for (int i = 0; i < 200 && Health.healthwolf == before; i++) Run("frames 1");
        Place(bear, 0, 150);
    }

    [Fact]
    public void WolfHealthShowsBleedsRegeneratesAndEndsInTheDeathScreen()
    {
        // A Health upgrade of 0.5 gives a maximum of 150 after the reload, half again the base of
        // 100.
        PlayerPrefs.SetFloat("Health", 0.5f);
        PlayerPrefs.SetInt("Score", 300);
        Run("load Game", "frames 2");
        Assert.Equal(150, Health.healthwolf);
        Assert.Contains("label HealthMax: 150", Run("show"));

        BittenByABear();
        Run("frames 5");
        // One bear bite takes 10: 150 down to 140.
        Assert.Equal(140, Health.healthwolf);
        string screen = Run("show");
        Assert.Contains("label HealthLabel: 140", screen);
        Assert.Contains("sprite HealthBar: fill 1.00 width 196", screen);
        Assert.True(Get<UISprite>("Blood").alpha > 0);

        // During the 250 frames the blood fades out and no health comes back; the next 60 frames
        // add 2.
        Run("frames 250");
        Assert.True(Get<UISprite>("Blood").alpha <= 0);
        Assert.Equal(140, Health.healthwolf);
        Run("frames 60");
        Assert.Equal(142, Health.healthwolf);

        // At 5 health the next bite of 10 kills the wolf.
        Health.healthwolf = 5;
        BittenByABear();
        Run("frames 2");
        Assert.True(HealthWolf.deathwolf);
        Assert.Equal(0, PlayerPrefs.GetInt("Score"));
        Assert.False(Obj("A").activeSelf || Obj("Joystick").activeSelf || Obj("Pause").activeSelf || Obj("Quest").activeSelf);
        Assert.Contains("death", Get<Animation>("Wolf").Playing);
        Assert.False(Obj("DeathScreen").activeSelf);
        // The joystick push tests that the dead wolf stays put: z remains within 0.5 of 0 while
        // the death screen appears.
        Run("joy 0 1", "frames 80");
        Assert.True(Obj("DeathScreen").activeSelf);
        Assert.Contains("dead", Get<Animation>("Wolf").Playing);
        Assert.InRange(Wolf.transform.position.z, -0.5f, 0.5f);
    }

    [Fact]
    public void TheEnemyPanelShowsTheBittenAnimalAndFadesWhenItDies()
    {
        GameObject fox = InFront("FOX");
        Run("key q down", "frames 1", "key q up", "frames 30");
        // The panel width is 10 plus 2 per point of the fox's health; one bite of 30 leaves 70,
        // which gives 150.
        Assert.Equal(10 + 2 * 70, Get<UISprite>("Front Enemy").width);
        Assert.Equal(1, Get<UISprite>("Front Enemy").alpha, 1);
        Assert.Equal("FOX", Get<UISprite>("Enemy").spriteName);

        InFront("FOX");
        // Three more bites of 30 take the fox from 70 below zero, and 27 frames later the front
        // panel has faded out.
        for (int i = 0; i < 3; i++) Bite();
        Run("frames 27");
        Assert.Equal(0, Get<UISprite>("Front Enemy").alpha, 1);
    }

    [Fact]
    public void TheEnemyPanelFadesWhenTheWolfDies()
    {
        InFront("RABBIT");
        Run("key q down", "frames 1", "key q up", "frames 30");
        Assert.Equal(1, Get<UISprite>("Back Enemy").alpha, 1);
        // The wolf's death alone, with no bite, fades the back panel.
        Health.healthwolf = 0;
        Run("frames 30");
        Assert.Equal(0, Get<UISprite>("Back Enemy").alpha, 1);
    }

    [Fact]
    public void PauseResumeRestartAndExit()
    {
        // While paused, time scale is 0, so 50 frames of joystick push leave the wolf at z 0.
        Run("click Pause pauseon", "joy 0 1", "frames 50");
        Assert.Equal(0, Time.timeScale);
        Assert.True(AudioListener.pause);
        Assert.Equal(0, Wolf.transform.position.z, 3);
        Run("click Resume pauseoff", "frames 50");
        Assert.False(Obj("PauseMenu").activeSelf);
        Assert.True(Wolf.transform.position.z > 5);

        // Restart sets time running again and puts the wolf back near its start.
        Run("click Pause pauseon", "click Restart restart", "frames 1");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Wolf.transform.position.z < 1);

        Run("click Pause pauseon", "click Exit exit", "frames 1");
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.False(AudioListener.pause);
    }

    [Fact]
    public void AgainAfterDeathRestartsTheGameWithNoScore()
    {
        Health.healthwolf = 0;
        PlayerPrefs.SetInt("Score", 500);
        // Again is clicked after 100 frames of death; it must clear the score, restore health 100
        // and show the A button.
        Run("frames 100", "click Again RestartOn", "frames 2");
        Assert.Equal(0, PlayerPrefs.GetInt("Score"));
        Assert.Equal(100, Health.healthwolf);
        Assert.True(Obj("A").activeSelf);
        Assert.False(HealthWolf.deathwolf);
    }
}
