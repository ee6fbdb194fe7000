/*
 * Checks the arena's presentation effects through the static Play helpers: slow motion after
 * kills, the black bars, music and text rotation, the camera picture and the Escape quit panel.
 * Each test calls Arena(), then steps time by frames, seconds or Until conditions and asserts on
 * shown objects, Time settings and Engine flags.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class ShowTests
{
    /// <summary>
    /// Counts how many of name1 through name{count} are shown, so ShownOf("Track", 3) checks
    /// Track1, Track2 and Track3.
    /// </summary>
    static int ShownOf(string name, int count) => Enumerable.Range(1, count).Count(i => Shown(name + i));

    [Fact]
    public void AboutOneKillInFiveSlowsTimeForFiveSecondsThenTimeClimbsBack()
    {
        Arena();
        int kills = 0;
        while (!Shown("SlowMotion"))
        {
            Kill();
            kills++;
        }
        // Twenty kills bound the loop loosely enough for a roughly one-in-five chance.
        Assert.InRange(kills, 1, 20);
        Frames(1);
        Assert.Equal(0.05f, Time.timeScale, 3);
        // 0.001 is the normal 0.02 physics step times the 0.05 time scale, so physics keeps pace
        // with the slowed clock.
        Assert.Equal(0.001f, Time.fixedDeltaTime, 4);
        float start = Time.time;
        Until(() => Time.timeScale > 0.05f);
        // The 4.9 to 5.1 range allows frame granularity around the five-second hold.
        Assert.InRange(Time.time - start, 4.9f, 5.1f);
        Until(() => !Shown("SlowMotion"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0.02f, Time.fixedDeltaTime);
    }

    [Fact]
    public void DyingInSlowMotionReloadsTheArenaAtNormalSpeed()
    {
        Arena();
        while (!Shown("SlowMotion"))
            Kill();
        Frames(1);
        Health.health = 0;
        // A new Player-tagged object, distinct from the captured player, signals that the arena
        // reloaded.
        Until(() => GameObject.FindWithTag("Player") != player);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0.02f, Time.fixedDeltaTime);
    }

    [Fact]
    public void TheBarsGrowAtTheStartAndCloseAfter82s()
    {
        Arena();
        var top = (RectTransform)Find("topBar").transform;
        var bottom = (RectTransform)Find("bottomBar").transform;
        Seconds(1.1f);
        Assert.Equal(200f, top.sizeDelta.y);
        Assert.Equal(200f, bottom.sizeDelta.y);
        Assert.Equal(Color.black, Find("topBar").GetComponent<UnityEngine.UI.Image>().color);
        // Bars must hold at 200 up to 81.6 s and reach 0 by 83.1 s, bracketing the close near 82
        // s.
        Seconds(80.5f);
        Assert.Equal(200f, top.sizeDelta.y);
        Seconds(1.5f);
        Assert.Equal(0f, top.sizeDelta.y);
        Assert.Equal(0f, bottom.sizeDelta.y);
    }

    [Fact]
    public void MusicTextsAndBeamsSwapOnTheirTimes()
    {
        Arena();
        var music = Find("Music").GetComponent<MusicMaster>();
        Assert.Equal(1, ShownOf("Track", 3));
        Assert.Equal(1, ShownOf("Shout", 3));
        Assert.Equal(0, ShownOf("Dos", 3));
        Seconds(5.1f);
        // Precision 0 rounds timeLeft, so any value from 149.5 to 150.5 passes.
        Assert.Equal(150f, music.timeLeft, 0);
        Assert.Equal(1, ShownOf("Track", 3));
        Seconds(15);
        Assert.Equal(1, ShownOf("Dos", 3));
        var beams = new System.Collections.Generic.HashSet<string>();
        // Five samples 20 s apart must each show exactly one beam, and more than one distinct beam
        // across them.
        for (int i = 0; i < 5; i++)
        {
            Assert.Equal(1, ShownOf("Beam", 3));
            beams.Add(Enumerable.Range(1, 3).Select(b => "Beam" + b).Single(Shown));
            Seconds(20);
        }
        Assert.True(beams.Count > 1);
        // Total elapsed is 155.2 s, 150.1 s after the first timeLeft check.
        Seconds(35.1f);
        Assert.Equal(150f, music.timeLeft, 0);
        Assert.Equal(1, ShownOf("Track", 3));
    }

    [Fact]
    public void TheCameraPicturePassesThroughThePixelateMaterial()
    {
        Arena();
        Frames(1);
        // The picture string carries the current frame count, so it must come from this frame's
        // render.
        Assert.Equal("Camera frame " + Engine.frameCount, Find("Camera").GetComponent<Camera>().output.picture);
    }

    [Fact]
    public void EscapeShowsTheQuitPanelWhichCountsDownAndQuits()
    {
        Arena();
        Assert.False(Shown("QuitPanel"));
        Frames(1, KeyCode.Escape);
        // The panel is checked two frames after the Escape frame.
        Frames(2);
        Assert.True(Shown("QuitPanel"));
        Assert.Equal("5", Text("QuitPanel"));
        Seconds(2);
        Assert.Equal("3", Text("QuitPanel"));
        Assert.False(Engine.quit);
        // Quitting must land between 5 and 5.3 s of game time, matching the 5-to-0 count.
        Until(() => Engine.quit, 200);
        Assert.InRange(Time.time, 5f, 5.3f);
    }

    [Fact]
    public void AnyKeyHidesTheQuitPanelAndTheGameGoesOn()
    {
        Arena();
        Frames(1, KeyCode.Escape);
        Seconds(4);
        Frames(1, KeyCode.W);
        Frames(1);
        Assert.False(Shown("QuitPanel"));
        // By now 7 s have passed since Escape, past the 5 s countdown, so no quit proves the W
        // press cancelled it.
        Seconds(3);
        Assert.False(Engine.quit);
        Frames(1, KeyCode.Escape);
        Frames(1);
        Assert.True(Shown("QuitPanel"));
        // A second Escape restarts the countdown from 5.
        Assert.Equal("5", Text("QuitPanel"));
    }
}
