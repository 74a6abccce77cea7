/*
 * Checks quest progress, quest bonuses, the quest panel and the score cap. Each test drives the
 * Game scene through Play and reads PlayerPrefs, component fields and printed labels, reloading
 * Game after seeding PlayerPrefs so the scene reads the seeded values.
 */
using UnityEngine;
using Xunit;

public class QuestTests : Play
{
    /// <summary>
    /// Every test begins in a loaded Game scene with two frames already run.
    /// </summary>
    public QuestTests() { Run("frames 1", "load Game", "frames 2"); }

    /// <summary>
    /// Looked up anew on each access, so after a reload it returns the new scene's component.
    /// </summary>
    static QuestControl Quest { get { return Get<QuestControl>("Quest"); } }

    [Fact]
    public void FinishingTheFirstQuestPaysItsBonusAndSavesTheNextNumber()
    {
        Assert.Contains("label QuestAmount1: RABBIT - 3", Run("show"));
        Kill("RABBIT");
        Kill("RABBIT");
        Kill("FOX");
        // Two rabbits and a fox leave the RABBIT - 3 target one short, so nothing is saved yet.
        Assert.Equal(0, PlayerPrefs.GetInt("QuestNumber"));
        Kill("RABBIT");
        Run("frames 60");
        Assert.Equal(1, PlayerPrefs.GetInt("QuestNumber"));
        // The sum expected from the four kills plus the 400 quest bonus the label reports.
        Assert.Equal(3 * 50 + 100 + 400, PlayerPrefs.GetInt("Score"));
        string screen = Run("show");
        Assert.Contains("label QuestNumber: 1", screen);
        Assert.Contains("label QuestBonus: Quest Bonus + 400", screen);
        Assert.Contains("label QuestAmount1: RABBIT - 4", screen);
        Assert.Contains("label QuestAmount2: FOX - 2", screen);
    }

    [Fact]
    public void PastQuestTwentyQuestsAreRandomAndTheNumberIsNotSaved()
    {
        PlayerPrefs.SetInt("QuestNumber", 21);
        Run("load Game", "frames 30");
        int first = int.Parse(Get<UILabel>("QuestNumber").text);
        Assert.InRange(first, 0, 19);
        // Zeroing every remaining count finishes the random quest without kills; profit rises but
        // the saved number stays 21.
        Quest.BEAR = Quest.BOAR = Quest.FOX = Quest.RABBIT = Quest.STAG = 0;
        Run("frames 30");
        Assert.True(Get<Score>("Score").profit > 0);
        Assert.Equal(21, PlayerPrefs.GetInt("QuestNumber"));
        Assert.InRange(int.Parse(Get<UILabel>("QuestNumber").text), 0, 19);
    }

    [Fact]
    public void FinishingQuestTwentyPaysItsBonusOnceThenQuestsAreRandom()
    {
        PlayerPrefs.SetInt("QuestNumber", 20);
        Run("load Game", "frames 30");
        Assert.Contains("label QuestAmount1: STAG - 8", Run("show"));
        // Quest twenty needs STAG 8; zeroing BEAR and STAG finishes it, which pays 2000 and saves
        // 21.
        Quest.BEAR = Quest.STAG = 0;
        Run("frames 60");
        Assert.Equal(2000, Get<Score>("Score").profit);
        Assert.Equal(21, PlayerPrefs.GetInt("QuestNumber"));
        Assert.InRange(int.Parse(Get<UILabel>("QuestNumber").text), 0, 19);
    }

    [Fact]
    public void TheQuestPanelSlidesInAndOut()
    {
        Run("click Quest On", "frames 30");
        Assert.Equal(Vector3.zero, Obj("Quest").transform.localPosition);
        // Each click toggles the panel: the first slides it to the origin, the second back to x
        // 300.
        Run("click Quest On", "frames 30");
        Assert.Equal(new Vector3(300, 0, 0), Obj("Quest").transform.localPosition);
    }

    [Fact]
    public void TheScoreShowsPlaysTheBonusSoundAndIsCappedAndSaved()
    {
        // One rabbit kill from 999990 would pass 999999, so the label and the saved score both
        // stop there.
        PlayerPrefs.SetInt("Score", 999990);
        Run("load Game", "frames 2");
        Assert.Equal("999990", Get<UILabel>("Score").text);
        Kill("RABBIT");
        Assert.Equal("Bonus", Get<AudioSource>("Score").Playing.name);
        Assert.Equal("999999", Get<UILabel>("Score").text);
        Assert.Equal(999999, PlayerPrefs.GetInt("Score"));
    }
}
