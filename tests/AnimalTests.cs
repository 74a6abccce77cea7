/*
 * Exercises the animals of the loaded Game scene through text commands: wandering, noticing the
 * wolf, chasing or fleeing, biting, tilting to a slope, and the marker that turns into a health
 * bar. Each test starts from a freshly loaded scene, moves the wolf and an animal into a known
 * layout with Place, then advances a counted number of frames and checks positions, flags, sounds
 * and animations. Frame counts are therefore the measure of time in every assertion.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AnimalTests : Play
{
    /// <summary>
    /// The scene is loaded after one frame and then run two more frames before any test reads its
    /// objects.
    /// </summary>
    public AnimalTests() { Run("frames 1", "load Game", "frames 2"); }

    [Fact]
    public void ABearWandersNoticesTheWolfChasesRoarsBitesAndGivesUp()
    {
        GameObject bear = Animals("BEAR")[0];
        var ai = bear.GetComponent<AiEnemy>();
        Vector3 start = bear.transform.position;
        Run("frames 1500");
        Assert.True((bear.transform.position - start).magnitude > 1);
        Assert.False(ai.Attack);

        Place(Wolf, 0, 0);
        Place(bear, 0, 8, 180);
        bool roared = false;
        // The loop stops on the first drop in wolf health, so the check below sees exactly one
        // bite: 100 down to 90, a bite of 10.
        for (int i = 0; i < 300 && Get<HealthWolf>("Wolf").healthwolf == 100; i++)
        {
            Run("frames 1");
            // Playing is null between clips, hence the null-conditional; once any frame catches
            // the roar, roared stays true.
            roared |= bear.GetComponent<AudioSource>().Playing?.name == "BEARRoar";
        }
        Assert.True(ai.Attack);
        Assert.True(roared);
        Assert.Equal(90, Get<HealthWolf>("Wolf").healthwolf);

        // Moving the wolf 40 away must end the attack within 5 frames.
        Place(Wolf, 0, 40);
        Run("frames 5");
        Assert.False(ai.Attack);
    }

    [Fact]
    public void PreyWanderAndFleeFromTheWolf()
    {
        GameObject[] stags = Animals("STAG");
        Vector3[] start = System.Array.ConvertAll(stags, s => s.transform.position);
        Run("frames 1500");
        // Only one stag has to have moved more than 1; each is compared with its own start through
        // its index in the array.
        Assert.Contains(stags, s => (s.transform.position - start[System.Array.IndexOf(stags, s)]).magnitude > 1);
        GameObject stag = stags[0];

        Place(Wolf, 0, 0);
        Place(stag, 0, 6, 90);
        // The stag starts 6 from the wolf; after 20 frames it must have noticed it, and after 130
        // more be over 9 away and running.
        Run("frames 20");
        Assert.True(stag.GetComponent<LoserAiEnemy>().Attack);
        Run("frames 130");
        Assert.True(Distance(stag, Wolf) > 9);
        Assert.Equal(new[] { "run" }, stag.GetComponent<Animation>().Playing);
    }

    [Fact]
    public void TheAgentDrivenAnimalWandersChasesAndKeepsToTheGround()
    {
        GameObject wanderer = Obj("Wanderer");
        // Higher than its ground ray reaches, it is pulled down to the ground.
        wanderer.GetComponent<NavMeshAgent>().baseOffset = 3;
        Vector3 start = wanderer.transform.position;
        Run("frames 1000");
        Assert.True((wanderer.transform.position - start).magnitude > 1);
        // The chase starts after an Idle pick, which leaves the agent's speed at 0.
        for (int i = 0; i < 1000 && Get<Proba>("Wanderer").SpeedMode != "Idle"; i++) Run("frames 1");
        // The wolf is put 11 along x from the agent; after 1500 frames the chase must have closed
        // the gap to between 1 and 1.5.
        Place(Wolf, wanderer.transform.position.x + 11, wanderer.transform.position.z);
        Run("frames 1500");
        Assert.InRange(Distance(wanderer, Wolf), 1, 1.5f);
        // With baseOffset 3 the height would be about 3 above the ground; a height of 0.5 to 1
        // shows the pull down.
        Assert.InRange(wanderer.transform.position.y, 0.5f, 1);
    }

    [Fact]
    public void AnimalsTiltToTheSlope()
    {
        GameObject fox = Animals("FOX")[0], stag = Animals("STAG")[0];
        // Both animals are dropped from height 2 where the Ramp is expected, the stag turned to
        // face +x; each must end within 5 degrees of the ramp's up.
        fox.transform.position = new Vector3(18, 2, 42);
        stag.transform.position = new Vector3(22, 2, 42);
        stag.transform.rotation = Quaternion.Euler(0, 90, 0);
        Run("frames 150");
        Vector3 slope = Obj("Ramp").transform.up;
        Assert.True(Vector3.Angle(fox.transform.up, slope) < 5, "fox up " + fox.transform.up);
        Assert.True(Vector3.Angle(stag.transform.up, slope) < 5, "stag up " + stag.transform.up);
    }

    [Fact]
    public void FarAnimalsShowAMarkerAndAttackingOnesAHealthBar()
    {
        Run("frames 100");
        GameObject bear = Animals("BEAR")[0];
        Image marker = bear.GetComponentInChildren<Image>();
        Assert.Equal("Marker", marker.sprite.name);
        Assert.True(marker.color.a > 0.9f);

        // Health 60 of 100 is set first, so the bar shown once the bear attacks should be 0.6
        // full.
        bear.GetComponent<HealthEnemy>().healthEnemy = 60;
        Place(Wolf, 0, 0);
        Place(bear, 0, 8, 180);
        Run("frames 20");
        Assert.Equal("Health", marker.sprite.name);
        Assert.Equal(0.6f, marker.fillAmount, 2);
    }
}
