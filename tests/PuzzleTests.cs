/*
 * Drives the scene through the GameTest input helpers and checks the puzzles: a box carried on E
 * onto a pressure plate, a lever, a timed button, a plate and buttons worked by the robot, and a
 * mirror that steers a light beam onto a receiver. Most tests place Owen, press or hold keys, then
 * read the door Animator's recorded triggers, the light colour, outlines or the beam's
 * LineRenderer. Door state is checked as the ordered list of triggers fired, so opening then
 * closing reads as open, close.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PuzzleTests : GameTest
{
    /// <summary>
    /// Same pickup, 4, r sequence that ToolTests uses to set the robot down; the robot tests below
    /// need the robot on the ground before clicking a target for it.
    /// </summary>
    private static void DeployRobot()
    {
        PickUp("RobotPiece1", "RobotPiece2", "RobotPiece3");
        Key("4");
        Key("r");
    }

    [Fact]
    public void EAttachesTheOutlinedBoxAheadWhichMovesWithOwenUntilEAgain()
    {
        // From here Box1 is outlined, marking it as the box E will take; half a second of w must
        // carry it past z 17.
        Place(-5, 12.5f);
        Assert.True(Get<Outline>("Box1").enabled);
        Key("e");
        Hold("w", 0.5f);
        Assert.True(At("Box1").z > 17);
        // After the second E the box's z is sampled and further walking must leave it unchanged,
        // so the box has been let go.
        Key("e");
        float z = At("Box1").z;
        Hold("w", 0.3f);
        Assert.Equal(z, At("Box1").z);
    }

    [Fact]
    public void NoBoxAheadAttachesNothingAndOwenTooFarLetsGo()
    {
        // At x -6.5 there is no box ahead, so E takes nothing and Box1 keeps its starting z of 14.
        Place(-6.5f, 14);
        Key("e");
        Hold("w", 0.3f);
        Assert.Equal(14f, At("Box1").z);
        Place(-5, 12.5f);
        Key("e");
        // y is pressed after taking the box; Box1 must then stay at 14 while Owen walks, so the
        // hold has been dropped.
        Key("y");
        Hold("w", 0.3f);
        Assert.Equal(14f, At("Box1").z);
    }

    [Fact]
    public void ABoxOnThePlateOpensItsDoorAndOffItCloses()
    {
        var door = Get<Animator>("PressurePlateDoor");
        var light = Get<Light>("PressurePlateLight");
        // Red is the closed state and green the open one, for this light and the lever and
        // timed-button lights below.
        Assert.Equal(Color.red, light.color);
        Place(-5, 12.5f);
        Key("e");
        Hold("w", 0.5f);
        Assert.Equal(Color.green, light.color);
        Assert.Equal(new[] { "open" }, door.triggers);
        Assert.Equal(0f, door.floats["startRotation"]);
        // Another half second pushes the box on past the plate, so the light goes back to red and
        // the last trigger is close.
        Hold("w", 0.5f);
        Assert.Equal(Color.red, light.color);
        Assert.Equal("close", door.triggers.Last());
    }

    [Fact]
    public void TheLeverTogglesItsDoorFromInsideItsTriggerOnly()
    {
        var door = Get<Animator>("LeverDoor");
        var light = Get<Light>("LeverLight");
        // At z 11 Owen is outside the lever's trigger, so E fires nothing; at 12.5 the lever is
        // outlined and each E toggles.
        Place(0, 11);
        Key("e");
        Assert.Empty(door.triggers);
        Place(0, 12.5f);
        Assert.True(Get<Outline>("Lever").enabled);
        Key("e");
        Assert.Equal(new[] { "open" }, door.triggers);
        Assert.Equal(Color.green, light.color);
        Key("e");
        Assert.Equal(new[] { "open", "close" }, door.triggers);
        Assert.Equal(Color.red, light.color);
    }

    [Fact]
    public void TheTimedButtonOpensItsDoorForItsDurationIgnoringPressesMeanwhile()
    {
        var door = Get<Animator>("TimedButtonDoor");
        Place(5, 13);
        Key("e");
        // The second E, one second in, is ignored, leaving a single open; the close arrives after
        // that and within 5.1 seconds in all.
        Wait(1);
        Key("e");
        Assert.Equal(new[] { "open" }, door.triggers);
        Assert.Equal(Color.green, Get<Light>("TimedButtonLight").color);
        Wait(4.1f);
        Assert.Equal(new[] { "open", "close" }, door.triggers);
        Assert.Equal(Color.red, Get<Light>("TimedButtonLight").color);
    }

    [Fact]
    public void TheRobotWalkingOntoItsPlateOpensItsDoor()
    {
        DeployRobot();
        // Clicking the plate sends the robot onto it, with 5 seconds allowed for the walk.
        Click("RobotPlate");
        Wait(5);
        Assert.Equal(new[] { "open" }, Get<Animator>("RobotPlateDoor").triggers);
    }

    [Fact]
    public void EWithTheRobotNearAButtonPrintsThatButtonsMessageOnly()
    {
        DeployRobot();
        // Output captures what a key press writes; with the robot near no button, E writes
        // nothing.
        Assert.Equal("", Output(() => Key("e")));
        Click("BlueButton");
        Wait(5);
        Assert.Equal("le robot à pressé le bouton bleu", Output(() => Key("e")).Trim());
        Click("RedButton");
        Wait(3);
        Assert.Equal("le robot à pressé le bouton rouge", Output(() => Key("e")).Trim());
    }

    [Fact]
    public void TurningTheMirrorBringsTheBeamToTheReceiverWhichOpensTheDoor()
    {
        var beam = Get<LineRenderer>("LightEmitter");
        // One f from the start turns Mirror1 to 22.5 degrees, giving a reflected beam of three
        // positions that does not yet open LightDoor.
        Key("f");
        Assert.Equal(22.5f, Find("Mirror1").transform.rotation.eulerAngles.y, 1);
        Assert.Equal(3, beam.positionCount);
        Assert.Empty(Get<Animator>("LightDoor").triggers);
        Place(10.1f, 29.1f);
        Key("f");
        // A second f raises the angle to 45, and one frame is stepped before the beam's positions
        // are read.
        Host.Frames(1);
        Assert.Equal(45f, Find("Mirror1").transform.rotation.eulerAngles.y, 1);
        Assert.Equal(22.5f, beam.positions[2].z, 2);
        Assert.Equal(0f, beam.startWidth);
        Assert.Contains("open", Get<Animator>("LightDoor").triggers);
    }

    [Fact]
    public void TheBeamStopsOnASurfaceThatIsNotAMirror()
    {
        // Owen stands at x 6 in the beam's path; the beam keeps two positions, its end short of x
        // 6, so it is not reflected on.
        Place(6, 28);
        var beam = Get<LineRenderer>("LightEmitter");
        Assert.Equal(2, beam.positionCount);
        Assert.True(beam.positions[1].x < 6);
    }
}
