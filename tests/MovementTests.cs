/*
 * Checks Owen's walking, falling and respawning and the camera's quarter turns and board glides in
 * LevelDesign. It holds keys for set times, then compares positions, rotations, the animator's
 * trigger list and the Rigidbody's velocity.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MovementTests : GameTest
{
    [Fact]
    public void WalksRelativeToTheCameraAtSpeedAndTurnsTheMesh()
    {
        var animator = Get<Animator>("OwenOfficial");
        GameObject path = Get<PlayerController>("OwenOfficial").pathBehindOwen;
        Host.Press("d");
        Wait(1);
        Near(new Vector3(5, 0.5f, -5), At("OwenOfficial"));
        // A yaw of 90 degrees, within one degree, means the mesh faces along +x, the way D walked
        // him.
        Assert.Equal(90f, Find("OwenMesh").transform.rotation.eulerAngles.y, 1);
        Assert.True(path.activeSelf);
        Assert.Equal("Speeding", animator.triggers.Last());
        Host.Release("d");
        Host.Frames(1);
        Assert.False(path.activeSelf);
        Assert.Equal("UnSpeeding", animator.triggers.Last());
    }

    [Fact]
    public void FallingIntoTheFallZoneAndLandingAgainTellTheAnimator()
    {
        var triggers = Get<Animator>("OwenOfficial").triggers;
        Hold("a", 3.2f);
        Wait(1);
        Assert.Contains("IsFalling", triggers);
        Assert.DoesNotContain("StopFalling", triggers);
        Wait(2);
        Assert.Equal("StopFalling", triggers.Last(t => t.Contains("Falling")));
    }

    [Fact]
    public void FallsFasterThanGravityAndIsPutBackBelowTheThreshold()
    {
        Hold("a", 3.2f);
        float height = At("OwenOfficial").y;
        Wait(1);
        // Plain gravity drops a body at rest 9.81 / 2, about 4.9 units, in a second; this fall
        // must exceed 1.5 times that, about 7.4.
        Assert.True(height - At("OwenOfficial").y > 9.81f / 2 * 1.5f);
        Wait(1.5f);
        Near(At("RespawnPoint"), At("OwenOfficial"));
        Assert.Equal(Vector3.zero, Get<Rigidbody>("OwenOfficial").velocity);
    }

    [Fact]
    public void YPutsOwenBackAtTheRespawnPointAtAnyTime()
    {
        Hold("d", 1);
        Key("y");
        Near(At("RespawnPoint"), At("OwenOfficial"));
    }

    [Fact]
    public void CameraTurnsAQuarterInOneSecondIgnoringPressesMeanwhileAndMovesFollowIt()
    {
        Key("leftArrow");
        Wait(0.5f);
        // This press comes mid-turn and must be ignored: the camera ends a single quarter turn
        // round, at yaw 90, not 180.
        Key("leftArrow");
        Wait(0.6f);
        Near(new Vector3(-14, 10, 0), At("Main Camera"));
        Assert.Equal(90f, Find("Main Camera").transform.rotation.eulerAngles.y, 1);
        Hold("w", 1);
        // After the turn, W walks Owen along +x.
        Assert.True(At("OwenOfficial").x > 4);
    }

    [Fact]
    public void WalkingOntoBoard2GlidesTheCameraTargetThere()
    {
        Hold("w", 3.5f);
        Wait(2);
        Near(At("Board2"), At("CameraTarget"));
        Near(new Vector3(0, 10, 6), At("Main Camera"));
    }
}
