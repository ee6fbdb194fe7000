/*
 * Checks the player's movement by holding keys for counts of frames and reading the player's
 * position, rotation and camera: walking, jumping, running, dashing, crouching, the jump pad and
 * the wall run. HighestJump is shared by the jump tests. It records the top height over two
 * seconds after one frame of Space.
 */
using UnityEngine;
using Xunit;

public class MoveTests
{
    static Vector3 Position => Play.player.transform.position;

    static float HighestJump()
    {
        float top = 0;
        Play.Frames(1, KeyCode.Space);
        for (int i = 0; i < 120; i++)
        {
            Play.Frames(1);
            // Clamp with top as the lower bound keeps the highest y so far, capped at 100; with
            // top 1.8 and y 1.2, top stays 1.8.
            top = Mathf.Clamp(Position.y, top, 100);
        }
        return top;
    }

    [Fact]
    public void WalksWithWAndJumpsAlongTheCurveAndLands()
    {
        Play.Arena();
        Play.Frames(30, KeyCode.W);
        // Thirty frames of W move the player 1 to 3 units along z with no drift in x. After a jump
        // the player lands back at height 1 and can jump again.
        Assert.InRange(Position.z, 1f, 3f);
        Assert.Equal(0f, Position.x, 3);
        Assert.InRange(HighestJump(), 1.5f, 3f);
        Assert.Equal(1f, Position.y, 2);
        Assert.InRange(HighestJump(), 1.5f, 3f);
    }

    [Fact]
    public void RunWidensTheViewAndBobsTheCamera()
    {
        Play.Arena();
        var cam = Play.player.GetComponent<PlayerMove>().mainCam;
        // Sixty frames of running widen the view to about 71.5. The bob changes the camera height
        // on most frames. After 180 idle frames the view is back near 60 and the height at 0.473.
        Play.Frames(60, KeyCode.W, KeyCode.LeftShift);
        Assert.InRange(cam.fieldOfView, 71f, 72f);
        var heights = new System.Collections.Generic.HashSet<float>();
        for (int i = 0; i < 10; i++)
        {
            Play.Frames(1, KeyCode.W, KeyCode.LeftShift);
            heights.Add(cam.transform.localPosition.y);
        }
        Assert.True(heights.Count > 5);
        Play.Frames(180);
        Assert.InRange(cam.fieldOfView, 60f, 61f);
        Assert.Equal(0.473f, cam.transform.localPosition.y, 2);
    }

    [Fact]
    public void DoubleTapOrSlideKeyDashesForTenFrames()
    {
        Play.Arena();
        // Two taps of S four frames apart dash backward about 10.5. Two taps of W 21 frames apart
        // move less than a unit, so they do not dash. A with LeftControl dashes left without a
        // double tap.
        Play.Frames(1, KeyCode.S);
        Play.Frames(3);
        Play.Frames(1, KeyCode.S);
        Play.Frames(12);
        Assert.InRange(Position.z, -11.5f, -9.5f);

        float before = Position.z;
        Play.Frames(1, KeyCode.W);
        Play.Frames(20);
        Play.Frames(1, KeyCode.W);
        Play.Frames(12);
        Assert.InRange(Position.z - before, 0f, 1f);

        before = Position.x;
        Play.Frames(1, KeyCode.A);
        Play.Frames(1, KeyCode.A, KeyCode.LeftControl);
        Play.Frames(12);
        Assert.InRange(before - Position.x, 9.5f, 12f);
    }

    [Fact]
    public void ADashCoversTheSameGroundAtThirtyFramesASecond()
    {
        Play.Arena();
        // Input is held and stepped directly so the game runs at 30 frames a second. S, then S
        // with LeftControl, starts the dash, and ten steps in all reach the same range as at 60
        // frames a second.
        Input.Hold(KeyCode.S);
        Engine.Step(1 / 30f);
        Input.Hold(KeyCode.S, KeyCode.LeftControl);
        Engine.Step(1 / 30f);
        Input.Hold();
        for (int i = 0; i < 8; i++)
            Engine.Step(1 / 30f);
        Assert.InRange(Position.z, -11.5f, -9.5f);
    }

    [Fact]
    public void CrouchKeyTogglesLowHeight()
    {
        Play.Arena();
        // C toggles the height: one press brings the player down to 0.5 within 60 frames, and the
        // next brings it back to 1.
        Play.Frames(1, KeyCode.C);
        Play.Frames(60);
        Assert.Equal(0.5f, Position.y, 2);
        Play.Frames(1, KeyCode.C);
        Play.Frames(60);
        Assert.Equal(1f, Position.y, 2);
    }

    [Fact]
    public void JumpPadRaisesTheJump()
    {
        Play.Arena();
        float plain = HighestJump();
        // Forty frames of A and then 60 of W take the player onto the pad, where the jump tops the
        // plain jump by more than a unit.
        Play.Frames(40, KeyCode.A);
        Play.Frames(60, KeyCode.W);
        Assert.True(HighestJump() > plain + 1);
    }

    [Fact]
    public void WallRunKeyBesideTheWallRunsAlongItAndLeans()
    {
        Play.Arena();
        // Away from a wall, W with E leaves no lean. Sixty frames of D stop the player at x 3
        // beside the wall, where W with E leans 30 degrees and runs more than 6 units in half a
        // second. Moving away with A clears the lean.
        Play.Frames(60, KeyCode.W, KeyCode.E);
        Assert.Equal(0f, Play.player.transform.eulerAngles.z, 1);
        Play.Frames(60, KeyCode.D);
        Assert.Equal(3f, Position.x, 2);
        float start = Position.z;
        Play.Frames(30, KeyCode.W, KeyCode.E);
        Assert.Equal(30f, Play.player.transform.eulerAngles.z, 1);
        Assert.True(Position.z - start > 6);
        Play.Frames(60, KeyCode.A);
        Assert.Equal(0f, Play.player.transform.eulerAngles.z, 1);
    }
}
