/*
 * xUnit tests drive the example's scenes through Example.Play and check positions, velocities,
 * labels, gameState and scene names. Each test starts with Load, which registers the scenes, asks
 * for one and steps a frame so the scene is built at that frame's end. Scene objects, pending
 * invokes and PlayerController.gameState are static and shared, so the tests run one at a time.
 * Most frame counts are chosen around the game's start wait, which Load can step past.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The scene and PlayerController.gameState are shared: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    // Loads a scene as the program does; with play, waits out the start image.
    static void Load(string scene, bool play = false)
    {
        Example.Register();
        SceneManager.LoadScene(scene);
        PlayerLoop.Step();
        if (play)
        {
            // 76 frames at 0.02 s is 1.52 s; the timer test finds the game still "ready" after 74
            // frames and "playing" after 76.
            Example.Play("0 0 76");
        }
    }

    /// <summary>
    /// This looks at all objects, active or hidden, and gives null once a destroy has removed the
    /// object.
    /// </summary>
    static GameObject Find(string name) => PlayerLoop.objects.Find(o => o.name == name);

    static Vector3 At(string name) => Find(name).transform.position;

    static string Text(string name) => Find(name).GetComponent<Text>().text;

    static Vector2 Velocity() => Find("diver").GetComponent<Rigidbody2D>().velocity;

    [Fact]
    public void DiverSwimsByTheKeysOnceTheGamePlays()
    {
        Load("Game");
        // Within the start wait the diver holds its place despite the key.
        Example.Play("1 0 70");
        Assert.Equal(0f, At("diver").x);
        Example.Play("1 0 100");
        // After 100 frames of the right key the speed is capped at 3.
        Assert.Equal(3f, Velocity().x);
        Assert.True(At("diver").x > 3f && Find("diver").transform.localScale.x > 0f);
        Example.Play("0 0 10");
        // Ten frames with no key slow x to between 2.8 and 2.9 while gravity turns y negative.
        Assert.InRange(Velocity().x, 2.8f, 2.9f);
        Assert.True(Velocity().y < 0f);
        Example.Play("-1 0 2");
        Assert.True(Find("diver").transform.localScale.x < 0f);
    }

    [Fact]
    public void SwimmingIsCappedAtSpeedBothWaysAndSinkingToo()
    {
        Load("Game", true);
        Example.Play("-1 1 100");
        Assert.Equal(new Vector2(-3f, 3f), Velocity());
        Example.Play("0 -1 220");
        Assert.Equal(new Vector2(0f, -3f), Velocity());
        Example.Play("0 0 20");
        Assert.Equal(-3f, Velocity().y);
    }

    [Fact]
    public void EachTrashIsCountedInItsOwnScoreAndExplained()
    {
        Load("Game", true);
        string[] items = { "bottle", "bag", "line" };
        string[] scores = { "petText", "rejiText", "itoText" };
        string[] explained = { "ペットボトル", "マイバッグ", "釣り" };
        for (int i = 0; i < 3; i++)
        {
            // The next frame's overlap check finds the diver on the item.
            Find("diver").transform.position = At(items[i]);
            Example.Play("0 0 1");
            Assert.Null(Find(items[i]));
            // Example: for i = 1, the labels should read "1", "1", "0".
            Assert.Equal(scores.Select((s, j) => j <= i ? "1" : "0"), scores.Select(Text));
            Assert.Contains(explained[i], Text("navText"));
        }
        Example.Play("0 0 60");
        // Touching a bubble neither removes it nor changes any score.
        Find("diver").transform.position = At("bubble(Clone)");
        Example.Play("0 0 1");
        Assert.NotNull(Find("bubble(Clone)"));
        Assert.Equal(new[] { "1", "1", "1" }, scores.Select(Text));
    }

    [Fact]
    public void TheTimerRunsDownToTheTimeUpImage()
    {
        Load("Game");
        Example.Play("0 0 74");
        Assert.Equal("ready", PlayerController.gameState);
        Assert.True(Find("image").activeSelf);
        Example.Play("0 0 2");
        Assert.Equal("playing", PlayerController.gameState);
        Assert.False(Find("image").activeSelf);
        Example.Play("0 0 110");
        Assert.Equal("28", Text("timerText"));
        // 1400 frames are 28 s, which with the 2.2 s already played passes the 30 s gameTime.
        Example.Play("0 1 1400");
        Assert.Equal("gameStop", PlayerController.gameState);
        Assert.Equal("timeUp", Find("image").GetComponent<Image>().sprite.name);
        Assert.True(Find("image").activeSelf && Find("next").activeSelf);
        Vector3 diver = At("diver");
        Example.Play("1 1 50");
        // After gameStop the keys no longer move the diver.
        Assert.Equal(diver, At("diver"));
        Assert.Equal("0", Text("timerText"));
    }

    [Fact]
    public void CameraFollowsTheDiverInsideItsLimits()
    {
        Load("Game", true);
        Example.Play("1 0 60");
        Assert.Equal(new Vector3(At("diver").x, At("diver").y, -10f), At("camera"));
        Example.Play("1 1 300");
        // The diver has gone past the limits, so the camera stops at x 8 and y 0.
        Assert.Equal(new Vector3(8f, 0f, -10f), At("camera"));
        Example.Play("-1 -1 600");
        Assert.Equal(new Vector3(-4f, -4f, -10f), At("camera"));
    }

    [Fact]
    public void FishSwimWhileTheGamePlaysAndGoBackPastTheirLimit()
    {
        Load("Game");
        Example.Play("0 0 70");
        Assert.Equal(-8f, At("fish").x);
        Assert.Equal(10f, At("fish2").x);
        bool back = false, back2 = false;
        for (int i = 0; i < 1000; i++)
        {
            float x = At("fish").x, x2 = At("fish2").x;
            Example.Play("0 0 1");
            // back is set when fish was past 9.9 on one frame and back at its start -8 on the
            // next.
            back |= x > 9.9f && At("fish").x == -8f;
            back2 |= x2 < -7.9f && At("fish2").x == 10f;
        }
        Assert.True(back && back2);
    }

    [Fact]
    public void GatesBlowBubblesWhileTheGamePlaysOrWhenReady()
    {
        Load("Game");
        Example.Play("0 0 74");
        // At 75 frames the game is still ready, and this gate is not.
        Assert.Null(Find("bubble(Clone)"));
        Example.Play("0 0 55");
        GameObject bubble = Find("bubble(Clone)");
        Assert.True(bubble.transform.position.y > At("gate").y);
        Example.Play("0 0 150");
        // 150 frames are 3 s, the deleteTime, so the first bubble is gone while later ones remain.
        Assert.DoesNotContain(bubble, PlayerLoop.objects);
        Assert.NotNull(Find("bubble(Clone)"));
        // With gameState at gameStop, any bubble on Title comes from the gate's ready flag.
        PlayerController.gameState = "gameStop";
        Load("Title");
        Example.Play("0 0 60");
        Assert.NotNull(Find("bubble(Clone)"));
    }

    [Fact]
    public void ButtonsChangeScenes()
    {
        Load("Title");
        Example.Play("click start");
        Assert.Equal("Opening", SceneManager.sceneName);
        Load("Game", true);
        // next is still hidden while playing, so the click finds no button.
        Example.Play("click next");
        Assert.Equal("Game", SceneManager.sceneName);
        // 1500 frames are 30 s, enough for the timer to run out and show next.
        Example.Play("0 0 1500");
        Example.Play("click next");
        Assert.Equal("Title", SceneManager.sceneName);
    }

    [Fact]
    public void TheVideosEndLoadsTheGame()
    {
        Load("Opening");
        // The 3 s clip has not ended 149 frames after the load.
        Example.Play("0 0 149");
        Assert.Equal("Opening", SceneManager.sceneName);
        Example.Play("0 0 2");
        Assert.Equal("Game", SceneManager.sceneName);
    }

    [Fact]
    public void QuitEndsTheProgram()
    {
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        // Main stops reading once quit is clicked, so "click start" is never played and "quit" is
        // the last output.
        Console.SetIn(new StringReader("click quit\nclick start\n"));
        Example.Main();
        Assert.EndsWith("quit" + Environment.NewLine, output.ToString());
    }
}
