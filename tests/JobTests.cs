/*
 * Checks the example scenes against exact text: the merged character skin, the workshop's handoff
 * between cameras and robots frame by frame, and level start with and without a stored tutorial
 * key. The level tests reset PlayerPrefs and time scale first, because both are static.
 */
using UnityEngine;
using Xunit;

public class JobTests
{
    [Fact]
    public void CombinerMergesTheFirstMaterialsPartsIntoOneSkin()
    {
        // The Torso at y = 1 moves (1, 0, 0) to (1, 1, 0), and the Head, turned half round at y =
        // 2, sends it to (-1, 2, 0); the Hat and Cape add no vertices.
        Assert.Equal("merged Skin: bones bone0 bone1 bone2; vertices (0, 1, 0) (1, 1, 0) (0, 2, 0) (-1, 2, 0); bind pose offsets (0, -1, 0) (0, -2, 0) (0, -3, 0); bone indices 0000 1000 1111 2111; disabled Torso Head Cape", Scenes.RunCharacter());
    }

    [Fact]
    public void WorkshopStepRunsBothRobotsThenReturnsToThePlayer()
    {
        var dock = Scenes.Workshop();
        Assert.Equal(new[]
        {
            "crate enters: cameras 100, arrows 00001, robot UIs 00, player camera off, workshop open",
            "elevator enters: cameras 010, arrows 10000, robot UIs 10, player camera off, workshop open",
            "robot 1 holds: cameras 010, arrows 01000, robot UIs 10, player camera off, workshop open",
            "robot 1 done: cameras 001, arrows 00100, robot UIs 01, player camera off, workshop open",
            "robot 2 holds: cameras 001, arrows 00010, robot UIs 01, player camera off, workshop open",
            "robot 2 done: cameras 000, arrows 00000, robot UIs 01, player camera at (2, 6, -3) on Robot 2, workshop done, switchToRobot off",
            "one frame more: cameras 000, arrows 00000, robot UIs 01, player camera at (2, 6, -3) on Robot 2, workshop done, switchToRobot off",
        }, Scenes.RunWorkshop(dock));
        // Four conditions, each expected false: the elevator away from the dock, the slider
        // active, the shaft controller enabled, and the dock renderer enabled.
        Assert.False(dock.elevator.transform.position != dock.transform.position || dock.elevatorSlider.activeInHierarchy || dock.elevator.GetComponentInParent<ElevatorController>().enabled || dock.GetComponent<MeshRenderer>().enabled);
        Assert.Equal(dock.Cameras[2].transform.rotation, InteractionGameManager.instance.playerCamera.transform.rotation);
    }

    [Fact]
    public void FirstLaunchPausesOnTheTutorialUntilItsLastPage()
    {
        // The level runs change both statics, so each level test resets them first.
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
        Assert.Equal(new[]
        {
            "start: tutorial True, pages 100, time scale 0, key stored False, points of interest False",
            "OK: tutorial True, pages 010, time scale 0, key stored False, points of interest False",
            "OK: tutorial True, pages 001, time scale 0, key stored False, points of interest False",
            "OK: tutorial False, pages 000, time scale 1, key stored True, points of interest False",
        }, Scenes.RunLevel());
    }

    [Fact]
    public void LaterLaunchShowsThePointsOfInterest()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
        // Storing the key first makes this the later-launch case, in which only one step is
        // recorded.
        PlayerPrefs.SetInt("Tutorial", 1);
        Assert.Equal(new[] { "start: tutorial False, pages 000, time scale 1, key stored True, points of interest True" }, Scenes.RunLevel());
    }
}
