/*
 * Checks the wolf's attacks and calls and what follows a kill: A and q bites with their reach and
 * cooldown, the Attack upgrade, the w howl and its head turn, the automatic howl when Wail is on,
 * and a killed animal's death, fall, payment, quest count and respawn. Each test runs on a freshly
 * loaded Game, and some set PlayerPrefs first and reload so the setting takes effect. Animals are
 * put in front of the wolf with InFront, and health is read straight from each animal's
 * HealthEnemy.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HuntTests : Play
{
    public HuntTests() { Run("frames 1", "load Game", "frames 2"); }

    static int Health(GameObject animal) { return animal.GetComponent<HealthEnemy>().healthEnemy; }

    /// <summary>
    /// DeltaAngle maps the z Euler angle into -180 to 180, so a head turned just below 0 reads as a
    /// small negative number rather than near 360.
    /// </summary>
    static float Head() { return Mathf.DeltaAngle(0, Obj("Head").transform.localRotation.eulerAngles.z); }

    /// <summary>The head rises to about 50 while the howl plays, and is back at 0 once it has come
    /// down; its last step down may pass 0 by one frame's turn.</summary>
    void TheHeadTurnsWhileTheHowlPlaysAndComesBack()
    {
        float highest = 0;
        // At most 400 frames, and each frame the head must stay between 0 and 51 degrees.
        for (int i = 0; i < 400 && Get<AudioSource>("Wolf").isPlaying; i++)
        {
            Run("frames 1");
            Assert.InRange(Head(), 0, 51);
            highest = System.Math.Max(highest, Head());
        }
        Assert.InRange(highest, 45, 51);
        Run("frames 100");
        Assert.InRange(Head(), -1, 0);
    }

    [Fact]
    public void TheAButtonBitesTheAnimalInFrontOncePerPressWithACooldown()
    {
        GameObject rabbit = InFront("RABBIT");
        Run("button A down", "frames 2");
        // One A bite takes 30 of the rabbit's 100.
        Assert.Equal(70, Health(rabbit));
        Run("frames 10");
        // Ten frames into the cooldown the A timer is between half and nearly full.
        Assert.InRange(Get<UISprite>("ATimer").fillAmount, 0.5f, 0.95f);
        InFront("RABBIT");
        // A fresh press during the cooldown does nothing: health stays 70.
        Run("button A up", "frames 1", "button A down", "frames 2");
        Assert.Equal(70, Health(rabbit));
        // After 70 frames the timer is full again, and the next press bites 70 down to 40.
        Run("button A up", "frames 70");
        Assert.Equal(1, Get<UISprite>("ATimer").fillAmount);
        InFront("RABBIT");
        Run("button A down", "frames 2");
        Assert.Equal(40, Health(rabbit));
    }

    [Fact]
    public void QBitesOncePerPressWhileTheWolfLivesAndTheAttackUpgradeAdds()
    {
        // An Attack upgrade of 0.5 raises a bite from 30 to 70 after the reload.
        PlayerPrefs.SetFloat("Attack", 0.5f);
        Run("load Game", "frames 2");
        GameObject fox = InFront("FOX");
        Run("key q down", "frames 2");
        Assert.Equal(30, Health(fox));
        Run("key q up", "frames 1", "key q down", "frames 1", "key q up", "frames 1");
        // Only the second press bites: 30 minus 70 gives -40, so health goes below zero rather
        // than stopping at 0.
        Assert.Equal(-40, Health(fox));

        Place(fox, 0, -50);
        GameObject rabbit = InFront("RABBIT");
        // With the wolf dead, q bites nothing and the rabbit keeps 100.
        Get<HealthWolf>("Wolf").healthwolf = 0;
        Run("key q down", "frames 1");
        Assert.Equal(100, Health(rabbit));
    }

    [Fact]
    public void NothingBehindOrOutOfReachIsBitten()
    {
        // A rabbit 1.5 behind and a fox 3.5 in front are both out of reach.
        GameObject rabbit = InFront("RABBIT", -1.5f);
        GameObject fox = InFront("FOX", 3.5f);
        Run("key q down", "frames 1");
        Assert.Equal(100, Health(rabbit));
        Assert.Equal(100, Health(fox));
    }

    [Fact]
    public void WHowlsWithAHeadTurnAndQPlaysTheBite()
    {
        // Wail 0 turns off the automatic howl, so any howl heard here comes from the w key.
        PlayerPrefs.SetInt("Wail", 0);
        Run("load Game", "frames 2", "key w down", "frames 20", "key w up");
        Assert.Equal("Howl", Get<AudioSource>("Wolf").Playing.name);
        TheHeadTurnsWhileTheHowlPlaysAndComesBack();
        Run("key q down", "frames 2");
        Assert.Equal("Bite", Get<AudioSource>("Wolf").Playing.name);
        Assert.Contains("bite", Get<Animation>("Wolf").Playing);
    }

    [Fact]
    public void TheWolfHowlsAfterStandingStillWhenWailIsOn()
    {
        // Wail is on by default, and 60 frames of standing still bring the howl.
        Run("frames 60");
        Assert.Equal("Howl", Get<AudioSource>("Wolf").Playing?.name);
        TheHeadTurnsWhileTheHowlPlaysAndComesBack();

        PlayerPrefs.SetInt("Wail", 0);
        Run("load Game", "frames 300");
        Assert.Null(Get<AudioSource>("Wolf").Playing);
    }

    [Fact]
    public void AKilledAnimalPlaysItsDeathFallsThroughAndIsHidden()
    {
        GameObject rabbit = InFront("RABBIT");
        // Four bites of 30 take the rabbit from 100 to -20.
        for (int i = 0; i < 4; i++) Bite();
        Run("frames 1");
        Assert.Contains("death", rabbit.GetComponent<Animation>().Playing);
        Assert.Equal("RABBITDeath", rabbit.GetComponent<AudioSource>().Playing.name);
        bool trigger = false;
        float lowest = 0;
        // Runs until the rabbit respawns with health above zero, or 400 frames at most.
        for (int i = 0; i < 400 && Health(rabbit) <= 0; i++)
        {
            Run("frames 1");
            trigger |= rabbit.GetComponent<CapsuleCollider>().isTrigger;
            lowest = System.Math.Min(lowest, rabbit.transform.position.y);
        }
        // The collider becomes a trigger while the rabbit falls and is solid again after the
        // respawn.
        Assert.True(trigger);
        Assert.False(rabbit.GetComponent<CapsuleCollider>().isTrigger);
        Assert.True(lowest < -5, "fell to " + lowest);
    }

    [Fact]
    public void AKilledAnimalPaysItsBonusCountsForTheQuestAndRespawnsHiddenAndFar()
    {
        GameObject rabbit = Animals("RABBIT")[0];
        Kill("RABBIT");
        // A rabbit kill is worth 50 profit.
        Assert.Equal(50, Get<Score>("Score").profit);
        Assert.Equal(2, Get<QuestControl>("Quest").RABBIT);
        Assert.True(rabbit.activeSelf);
        Assert.Equal(100, Health(rabbit));
        // The respawn is at least 38 from the wolf and within 3 of a spawn point that is not
        // visible.
        Assert.True(Distance(rabbit, Wolf) >= 38);
        Assert.Contains(Get<LifeManager>("LifeManager").SpawnPoint, p => (p.position - rabbit.transform.position).magnitude < 3 && !p.GetComponent<VisibleCharacter>().Visible);
    }

    [Fact]
    public void AKindWithAnEmptyPoolLeavesTheOtherKindsRecycled()
    {
        Run("load Game");
        var life = Get<LifeManager>("LifeManager");
        // With an empty bear pool, a fox kill must still be recycled and paid: 100 profit.
        life.BEARAmount = 0;
        life.CloneBEAR = new GameObject[0];
        Run("frames 2");
        Kill("FOX");
        Assert.Equal(100, Get<Score>("Score").profit);
    }
}
