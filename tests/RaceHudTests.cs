/*
 * Builds a small race scene, runs one frame so the HUD starts, then sets carsController_Script's
 * static checkpoint and lap counters directly before each frame it checks. Frame gives back that
 * frame's console lines, so the tests match the labels as drawn, with their rects already mapped
 * through GUI.matrix.
 */
using UnityEngine;
using Xunit;

// The race scene's HUD: carsController_Script, the player's car and two checkpoints, the first facing along the track.
public class RaceHudTests : SceneTest
{
    readonly carsController_Script hud;
    readonly GameObject player;

    public RaceHudTests()
    {
        player = new GameObject("PlayerCar") { tag = "Player" };
        // CheckPoint2 is made first and faces -z, so the wrong-way test passes only if the first
        // checkpoint is the one named CheckPoint1, not the first created.
        new GameObject("CheckPoint2") { tag = "checkPoints" }.transform.rotation = Quaternion.Euler(0, 180, 0);
        new GameObject("CheckPoint1") { tag = "checkPoints" };
        hud = new GameObject("RaceController").AddComponent<carsController_Script>();
        Frame();
    }

    [Theory]
    [InlineData(550, 1)]
    [InlineData(450, 2)]
    [InlineData(350, 3)]
    [InlineData(250, 4)]
    [InlineData(150, 5)]
    [InlineData(50, 6)]
    public void TheHudShowsThePlaceOutOfSixAndTheLapScaledToTheScreen(int checkPoint, int place)
    {
        PlayerPrefs.SetInt("SelectLevel", 2);
        // Twice the default 1024 by 768, so the Pos label at (10, 290, 100, 50) comes out at (20,
        // 580, 200, 100).
        Screen.width = 2048;
        Screen.height = 1536;
        carsController_Script.player_lapCount = 1;
        carsController_Script.player_checkPoint = checkPoint;
        // With one lap the player scores checkpoint + 1200 against enemies at 1300 to 1700. A
        // checkpoint of 550 gives 1750 and first place; 150 gives 1350, ahead of 1300 only, for
        // fifth.
        carsController_Script.enemy1_checkPoint = 1500;
        carsController_Script.enemy2_checkPoint = 1300;
        carsController_Script.enemy3_checkPoint = 1700;
        carsController_Script.enemy4_checkPoint = 1400;
        carsController_Script.enemy5_checkPoint = 1600;
        var lines = Frame();
        Assert.Contains("Label (20, 580, 200, 100) Pos:" + place + "/6", lines);
        Assert.Contains("Label (1800, 580, 200, 100) Lap:1/3", lines);
        Assert.Equal(place, PlayerPrefs.GetInt("PlayerPosition"));
    }

    [Fact]
    public void ATieKeepsTheLastPlace()
    {
        carsController_Script.player_checkPoint = 10;
        carsController_Script.enemy1_checkPoint = 5;
        Assert.Contains("Label (10, 290, 100, 50) Pos:1/6", Frame());
        // Drawing level with the player leaves the place at 1 rather than dropping it.
        carsController_Script.enemy1_checkPoint = 10;
        Assert.Contains("Label (10, 290, 100, 50) Pos:1/6", Frame());
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerPosition"));
    }

    [Fact]
    public void EachLapAddsTwelveHundredAndACountPastFourKeepsItsOffset()
    {
        carsController_Script.player_lapCount = 4;
        carsController_Script.enemy1_lapCount = 3;
        carsController_Script.enemy2_lapCount = 2;
        carsController_Script.enemy3_lapCount = 1;
        carsController_Script.enemy4_lapCount = 4;
        carsController_Script.enemy5_lapCount = 3;
        Frame();
        // Raising every count to 5 leaves each check at its value from the first frame, as the
        // assert shows: 4800 is 4 × 1200.
        carsController_Script.player_lapCount = carsController_Script.enemy1_lapCount = carsController_Script.enemy2_lapCount = 5;
        carsController_Script.enemy3_lapCount = carsController_Script.enemy4_lapCount = carsController_Script.enemy5_lapCount = 5;
        Frame();
        Assert.Equal(new[] { 4800, 3600, 2400, 1200, 4800, 3600 }, new[] { hud.player_lapCountCheck, hud.enemy1_lapCountCheck, hud.enemy2_lapCountCheck, hud.enemy3_lapCountCheck, hud.enemy4_lapCountCheck, hud.enemy5_lapCountCheck });
    }

    [Theory]
    [InlineData("pause")]
    [InlineData("gameOver")]
    [InlineData("missionComplete")]
    public void NothingIsDrawnWhilePausedOverOrComplete(string state)
    {
        PlayerPrefs.SetInt(state, 1);
        // Any one of these saved as 1 stops every label.
        Assert.DoesNotContain(Frame(), line => line.StartsWith("Label"));
    }

    [Fact]
    public void FacingAgainstTheFirstCheckpointShowsTheWrongWayWarning()
    {
        player.transform.rotation = Quaternion.Euler(0, 180, 0);
        Assert.Contains("Label (450, 290, 100, 50) Wrong Way", Frame());
        player.transform.rotation = Quaternion.identity;
        // Facing +z again still draws a label at the same rect, but without the warning text.
        var lines = Frame();
        Assert.Contains("Label (450, 290, 100, 50)", lines);
        Assert.DoesNotContain(lines, line => line.Contains("Wrong Way"));
    }
}
