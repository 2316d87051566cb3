/*
 * Drives the game through Host.Command exactly as console lines would, then checks positions,
 * Animator parameters, component flags and the scene name. Each test's constructor rebuilds the
 * menu and starts MainLevel. LoadScene clears the objects and pending invokes left by the previous
 * test, but Time.time keeps running across tests. Because the scene, time and keys are static,
 * parallel test runs are switched off.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts as the program does: the menu, "start", then frames with keys held.
public class GameTests
{
    public GameTests()
    {
        Host.Menu();
        Host.Command("start");
    }

    static GameObject Find(string name) => SceneManager.objects.First(o => o.name == name);

    static Vector3 At(string name) => Find(name).transform.position;

    static void Run(string command) => Host.Command(command);

    /// <summary>
    /// Lil's parameter is LilState; the others use their full name, as in BigBoyeState.
    /// </summary>
    static object State(string bot) => Find(bot).GetComponentInChildren<Animator>().parameters[bot == "LilBoye" ? "LilState" : bot + "State"];

    static void DoorAt(string door, float y) => Assert.InRange(At(door).y, y - 0.11f, y + 0.11f);

    static T Part<T>(string name) => Find(name).GetComponent<T>();

    [Fact]
    public void ChoosingABotMovesTheCameraAndTheBackgroundAfterIt()
    {
        var camera = Part<CameraController>("Main Camera");
        foreach (var (key, bot) in new[] { ("Alpha3", "ZappyBoye"), ("Alpha1", "LilBoye"), ("Alpha2", "BigBoye") })
        {
            Run("1 " + key);
            Assert.Equal(bot, camera.player.name);
        }
        Run("300");
        // After 300 frames, the camera has reached BigBoye's x of -5 and kept its z of -25.
        Assert.Equal(-5, At("Main Camera").x, 2);
        Assert.Equal(-25, At("Main Camera").z, 2);
        Assert.Equal((At("Main Camera").x, At("Main Camera").y, 5f), (At("Background").x, At("Background").y, At("Background").z));
    }

    [Fact]
    public void TheChosenBotWalksUpToItsSpeedAndFacesItsWay()
    {
        Run("60");
        float x = At("LilBoye").x;
        Run("1 D");
        Assert.Equal(x + 0.01f, At("LilBoye").x, 3);
        Run("20 D");
        x = At("LilBoye").x;
        Run("1 D");
        // After 21 frames of D, the step is 0.1 a frame, which is Lil's speed 5 times the 0.02
        // deltaTime; the first frame gave only 0.01.
        Assert.Equal(x + 0.1f, At("LilBoye").x, 3);
        Assert.Equal((0f, 2), (Find("LilBoye sprite").transform.eulerAngles.y, State("LilBoye")));
        x = At("LilBoye").x;
        Run("1");
        // With no key held, Lil still drifts between 0.01 and 0.09 and its state drops to 1.
        Assert.InRange(At("LilBoye").x - x, 0.01f, 0.09f);
        Assert.Equal(1, State("LilBoye"));
        Run("1 A");
        Assert.Equal((180f, 2), (Find("LilBoye sprite").transform.eulerAngles.y, State("LilBoye")));
        Assert.Equal(-5, At("BigBoye").x);
    }

    [Fact]
    public void BotsFallToTheFloorAndOnlyLilBoyeJumps()
    {
        Run("60");
        // Lil stands over the low floor, whose top is at -0.5, so a box one unit tall rests with
        // its centre at 0.
        Assert.Equal(0, At("LilBoye").y, 3);
        Run("10 W");
        Assert.True(At("LilBoye").y > 1);
        Run("100");
        Assert.Equal(0, At("LilBoye").y, 3);
        Run("1 Alpha2");
        Run("10 W");
        Assert.Equal(0.5f, At("BigBoye").y, 3);
    }

    [Fact]
    public void AWallStopsABot()
    {
        Run("1 Alpha3");
        Run("200 A");
        // Stops at -16, half a unit short of the wall's face at -16.5.
        Assert.Equal(-16, At("ZappyBoye").x, 3);
        Run("30");
        Run("5 A");
        Assert.Equal((-16f, 1), ((float)System.Math.Round(At("ZappyBoye").x, 3), State("ZappyBoye")));
    }

    [Fact]
    public void LilBoyeAtTheButtonRaisesItsDoorAndLowersItAfterAWhile()
    {
        Run("60");
        Run("60 D");
        Run("1 E");
        Run("10");
        Run("1 E");
        Run("60");
        DoorAt("Door", 6.5f);
        Run("1 E");
        Run("60");
        DoorAt("Door", 1.5f);
    }

    [Fact]
    public void TheButtonIgnoresOtherBotsAndLilBoyeAwayFromIt()
    {
        Run("60");
        // This E comes while Lil is still far from the button, and the later one comes from
        // BigBoye, so the door stays down.
        Run("1 E");
        Run("60 D");
        Run("1 Alpha2");
        Run("1 E");
        Run("60");
        DoorAt("Door", 1.5f);
    }

    [Fact]
    public void AnAutoCloseButtonSwitchesBackAndAnInitActiveDoorStartsOpen()
    {
        // Set before the first frame so that Start, sent on that frame, already sees them.
        Part<ButtonController>("Button").autoClose = true;
        Part<InteractiveObjectController>("Second door").initActive = true;
        Run("1");
        DoorAt("Second door", 6.5f);
        Run("59");
        Run("60 D");
        Run("1 E");
        Run("50");
        DoorAt("Door", 6.5f);
        Run("80");
        DoorAt("Door", 1.5f);
    }

    [Fact]
    public void BigBoyeOnThePlateHoldsItsDoorOpen()
    {
        // LilBoye standing on the plate leaves the second door shut.
        Find("LilBoye").transform.position = At("Plate");
        Run("60");
        DoorAt("Second door", 1.5f);
        Find("LilBoye").transform.position = new Vector3(5, 3);
        Run("1 Alpha2");
        Run("40 D");
        Run("60");
        DoorAt("Second door", 6.5f);
        Run("30 D");
        Run("80");
        DoorAt("Second door", 1.5f);
    }

    [Fact]
    public void ZappyBoyeAtTheNodeSwitchesTheBarrier()
    {
        var barrier = Find("Barrier");
        Run("1 Alpha3");
        Run("150 D");
        Run("1 Alpha1");
        Run("1 E");
        Run("1 Alpha3");
        Run("1 E");
        Run("1");
        // Exactly one copy of Electric exists, at the node's x of -9.6.
        Assert.Equal(new[] { -9.6f }, SceneManager.objects.Where(o => o.name == "Electric(Clone)").Select(o => o.transform.position.x));
        Assert.False(barrier.GetComponentInChildren<SpriteRenderer>().enabled || barrier.GetComponent<BoxCollider>().enabled);
        Run("1 E");
        Run("1");
        Assert.True(barrier.GetComponentInChildren<SpriteRenderer>().enabled && barrier.GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void ThePlatformTravelsAndCarriesABotUntilItStepsOff()
    {
        // One frame per sample for 160 frames: the platform ranges between -5 and -2, three units
        // up, and is off the bottom again at the end.
        var heights = Enumerable.Range(0, 160).Select(i => { Run("1"); return At("Platform").y; }).ToList();
        Assert.Equal(-2, heights.Max(), 1);
        Assert.Equal(-5, heights.Min(), 1);
        Assert.True(heights.Last() > heights.Min());
        Run("1 Alpha2");
        Run("160 D");
        Run("20");
        float offset = At("BigBoye").y - At("Platform").y;
        Run("70");
        Assert.Equal(offset, At("BigBoye").y - At("Platform").y, 3);
        Assert.True(At("BigBoye").y > 1);
        Run("30 D");
        Run("60");
        var landed = At("BigBoye");
        Run("100");
        // BigBoye ends on the low floor, whose top at -0.5 puts his centre near 0, and 100 more
        // frames don't move him.
        Assert.InRange(landed.y, 0, 0.025f);
        Assert.Equal(landed, At("BigBoye"));
    }

    [Fact]
    public void BigBoyeKeepsThePlatformFromTurningBackUntilHeStepsOff()
    {
        Run("1 Alpha2");
        Run("170 D");
        Run("300");
        // With BigBoye aboard, the platform stays near -5.5 instead of climbing back.
        Assert.Equal(-5.5f, At("Platform").y, 1);
        Run("100");
        Assert.Equal(-5.5f, At("Platform").y, 1);
        Run("60 D");
        Run("100");
        Assert.True(At("Platform").y > -5);
    }

    [Fact]
    public void APlayerReachingTheEndWins()
    {
        Find("ZappyBoye").transform.position = At("End");
        // Zappy at the End for two frames doesn't end the level.
        Run("2");
        Assert.Equal("MainLevel", SceneManager.sceneName);
        Find("ZappyBoye").transform.position = new Vector3(-14, 0.5f);
        Run("60");
        // LilBoye, chosen from the start, walks right, presses E and walks on; reaching the End
        // then switches the scene to Win.
        Run("60 D");
        Run("1 E");
        Run("60");
        Run("60 D");
        Assert.Equal("Win", SceneManager.sceneName);
    }

    [Fact]
    public void TheMenuStartsTheLevelAndExits()
    {
        Assert.Equal("MainLevel", SceneManager.sceneName);
        Host.Command("exit");
        Assert.True(Application.quitRequested);
    }
}
