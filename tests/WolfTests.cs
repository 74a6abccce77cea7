/*
 * Checks the wolf's movement, speed upgrade, animations, follow camera, tree culling, minimap
 * layout, life bar and spawn point visibility in the Game scene, driven by joystick, key and frame
 * commands through Play.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WolfTests : Play
{
    public WolfTests() { Run("frames 1", "load Game", "frames 2"); }

    [Fact]
    public void TheJoystickDrivesAndTurnsTheWolfAndJumpLiftsIt()
    {
        // Full forward stick for 50 frames carries the wolf about ten units north, and full right
        // stick then turns it to about 90 degrees.
        Run("joy 0 1", "frames 50");
        Assert.InRange(Wolf.transform.position.z, 8, 12);
        Run("joy 1 0", "frames 50");
        Assert.InRange(Wolf.transform.eulerAngles.y, 80, 100);
        Run("joy 0 1", "key Jump down", "frames 10");
        Assert.True(Wolf.transform.position.y > 0.5f);
        Run("key Jump up", "joy 0 0", "frames 100");
        // After Jump is released and the stick centred, 100 frames must bring the wolf back to
        // within 0.05 of ground height.
        Assert.InRange(Wolf.transform.position.y, -0.05f, 0.05f);
    }

    [Fact]
    public void TheSpeedUpgradeAddsSixPerUnit()
    {
        PlayerPrefs.SetFloat("Speed", 0.5f);
        Run("load Game", "frames 1");
        // Half a unit at six per unit adds 3, so 13 implies a base speed of 10; compared to three
        // decimals.
        Assert.Equal(13f, Get<CharacterControls>("Wolf").speed, 3);
    }

    [Fact]
    public void IdleWalkAndRunFollowSpeed()
    {
        Run("frames 10");
        Assert.Equal(new[] { "idle" }, Get<Animation>("Wolf").Playing);
        // A stick of 0.05 gives walk and a full stick gives run, each as the only clip playing.
        Run("joy 0 0.05", "frames 20");
        Assert.Equal(new[] { "walk" }, Get<Animation>("Wolf").Playing);
        Run("joy 0 1", "frames 20");
        Assert.Equal(new[] { "run" }, Get<Animation>("Wolf").Playing);
    }

    [Fact]
    public void TheCameraFollowsBehindAndIsShortenedByWhatBlocksItsView()
    {
        Run("joy 1 0", "frames 50", "joy 0 0", "frames 100");
        Transform cam = Obj("Main Camera").transform, wolf = Wolf.transform;
        Vector3 pivot = wolf.position + new Vector3(0, 5, 0);
        // The camera sits 5 units from a pivot 5 above the wolf and more than 4 units behind its
        // facing.
        Assert.Equal(5, (cam.position - pivot).magnitude, 1);
        Assert.True(Vector3.Dot(cam.position - pivot, wolf.forward) < -4);

        // At (-40, 6.5) the view is blocked, so the camera must pull in to between 1 and 4 units.
        Place(Wolf, -40, 6.5f);
        Run("frames 100");
        Assert.InRange((cam.position - (wolf.position + new Vector3(0, 5, 0))).magnitude, 1, 4);
    }

    [Fact]
    public void TreesAreCulledByDistanceAndTheBillboardFacesTheCamera()
    {
        // The tree layer culls at 60 and layer 9 at 5; the tree shows only once the wolf stands at
        // z 60, with its billboard at yaw 180.
        Assert.Equal(60, Get<Camera>("Main Camera").layerCullDistances[Levels.TreeLayer]);
        Assert.Equal(5, Get<Camera>("Main Camera").layerCullDistances[9]);
        Assert.False(Get<Renderer>("Tree").isVisible);
        Place(Wolf, 0, 60);
        Run("frames 50");
        Assert.True(Get<Renderer>("Tree").isVisible);
        Assert.Equal(180, Obj("Tree").transform.eulerAngles.y, 1);
    }

    [Fact]
    public void TheMinimapViewportFitsTheHudCorners()
    {
        Camera main = Get<Camera>("Main Camera"), map = Get<Camera>("Minimap");
        Vector3 tl = main.WorldToScreenPoint(Obj("MapTopLeft").transform.position);
        Vector3 br = main.WorldToScreenPoint(Obj("MapBottomRight").transform.position);
        Assert.Equal(tl.x / Screen.width, map.rect.x, 3);
        Assert.Equal(br.y / Screen.height, map.rect.y, 3);
        // A viewport height of about 0.2165 prints as 0.22 yet gives size 8.66.
        Assert.Equal(40 * map.rect.height, map.orthographicSize, 3);
        Assert.Contains("camera Minimap: rect (0.69, 0.63, 0.26, 0.22) size 8.66", Run("show"));
    }

    [Fact]
    public void TheLifeBarTextureIsScaledBySize()
    {
        Assert.Contains("texture LifeBar: scale (0.50, 1.00)", Run("show"));
    }

    [Fact]
    public void VisibilityFlagsFollowTheCamera()
    {
        // Turning the wolf south and letting the camera settle swaps which of the two spawn points
        // is seen.
        Assert.True(Get<VisibleCharacter>("SpawnPoint0").Visible);
        Assert.False(Get<VisibleCharacter>("SpawnPoint4").Visible);
        Place(Wolf, 0, 0, 180);
        Run("frames 200");
        Assert.False(Get<VisibleCharacter>("SpawnPoint0").Visible);
        Assert.True(Get<VisibleCharacter>("SpawnPoint4").Visible);
    }
}
