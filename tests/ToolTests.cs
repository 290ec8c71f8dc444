/*
 * Checks picking up and using the tools held on OwenOfficial: receptacles and robot pieces unlock
 * tool-bar buttons, number keys select a tool, and r or clicks use it. Button opacity encodes
 * state: 0 locked, 0.5 unlocked, 1 selected. Tests cover shears cutting hedges that grow back, the
 * watering can growing plants, gloves moving a box with the move keys, and the robot being set
 * down, sent and recalled.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ToolTests : GameTest
{
    /// <summary>
    /// Reads the style opacity of the tool-bar element with the given name.
    /// </summary>
    private static float Opacity(string button) => Element(button).style.opacity;

    [Fact]
    public void AReceptacleIsOutlinedWhileOwenIsInItsTriggerAndEPicksItUp()
    {
        var outline = Get<Outline>("ReceptacleCisaille");
        // At (-12, -5) Owen is just outside the receptacle's trigger; a short s walks him in and a
        // short w back out.
        Place(-12, -5);
        Assert.False(outline.enabled);
        Hold("s", 0.2f);
        Assert.True(outline.enabled);
        Hold("w", 0.2f);
        Assert.False(outline.enabled);
        Hold("s", 0.2f);
        Key("e");
        // Pickup destroys the receptacle, spawns a particle clone and unlocks only the shears
        // button.
        Assert.Null(Find("ReceptacleCisaille"));
        Assert.NotNull(Find("Particles(Clone)"));
        Assert.Equal(0.5f, Opacity("cisaille"));
        Assert.Equal(0f, Opacity("arrosoir"));
    }

    [Fact]
    public void TheRobotUnlocksWithItsThirdPiece()
    {
        Get<RamassageOutil>("OwenOfficial").enabled = false;
        Get<RamassageOutil>("OwenOfficial").enabled = true;
        PickUp("RobotPiece1", "RobotPiece2");
        Assert.Equal(0f, Opacity("robot"));
        // Two pieces leave the robot locked at 0; the third unlocks it at 0.5.
        PickUp("RobotPiece3");
        Assert.Equal(0.5f, Opacity("robot"));
    }

    [Fact]
    public void ANumberChoosesAPickedUpToolAndALockedOneChoosesNothing()
    {
        PickUp("ReceptacleCisaille", "ReceptacleArrosoir");
        Key("1");
        Assert.True(Get<Cisaille>("OwenOfficial").enabled);
        Assert.Equal(1f, Opacity("cisaille"));
        Assert.Equal(0.5f, Opacity("arrosoir"));
        Assert.Contains(Find("PopUp").transform.children, c => c.name == "Particles(Clone)");
        // The gloves were never picked up, so 3 selects nothing: both tools are disabled, shears
        // drop back to 0.5 and gloves stay at 0.
        Key("3");
        Assert.False(Get<Cisaille>("OwenOfficial").enabled);
        Assert.False(Get<Gants>("OwenOfficial").enabled);
        Assert.Equal(0.5f, Opacity("cisaille"));
        Assert.Equal(0f, Opacity("gants"));
    }

    [Fact]
    public void ShearsCutOneHedgeAPressAndItGrowsBackWhole()
    {
        PickUp("ReceptacleCisaille");
        Key("1");
        // From (6.9, -6.5) the first r cuts only Hedge1; a cut hedge halves its x scale, hides its
        // renderer and makes its collider a trigger.
        Place(6.9f, -6.5f);
        Key("r");
        Wait(1.1f);
        var hedge = Get<Haie>("Hedge1");
        Assert.True(hedge.isCut);
        Assert.False(Get<Haie>("Hedge2").isCut);
        Assert.Equal(0.5f, hedge.transform.localScale.x, 3);
        Assert.False(hedge.GetComponent<Renderer>().enabled);
        Assert.True(hedge.GetComponent<Collider>().isTrigger);
        // Each press cuts one hedge, so the second r takes Hedge2.
        Key("r");
        Assert.True(Get<Haie>("Hedge2").isCut);
        // With Owen at (8, -5) the hedge stays cut after 5 seconds; once he moves to (0, -5) it
        // grows back within 1.2 seconds with full scale, green colour and a solid collider.
        Place(8, -5);
        Wait(5);
        Assert.False(hedge.GetComponent<Renderer>().enabled);
        Place(0, -5);
        Wait(1.2f);
        Assert.False(hedge.isCut);
        Assert.Equal(1f, hedge.transform.localScale.x, 3);
        Assert.Equal(new Color(0.2f, 0.6f, 0.2f), hedge.GetComponent<Renderer>().material.color);
        Assert.False(hedge.GetComponent<Collider>().isTrigger);
    }

    [Fact]
    public void TheWateringCanGrowsEveryPlantInReachOnce()
    {
        PickUp("ReceptacleArrosoir");
        Key("2");
        Place(5, 1);
        // Two waterings 4 seconds apart leave both plants at y scale 2, so the second pass grows
        // neither again.
        Key("r");
        Wait(4);
        Key("r");
        Wait(2);
        Assert.Equal(2f, Find("Plant1").transform.localScale.y, 3);
        Assert.Equal(2f, Find("Plant2").transform.localScale.y, 3);
    }

    [Fact]
    public void GlovesHandTheMoveKeysToAClickedBoxUntilSpaceAndOwenComesToRest()
    {
        PickUp("ReceptacleGants");
        Key("3");
        Vector3 box = At("Box2");
        Host.Press("d");
        Wait(0.2f);
        Click("Box2");
        Wait(1);
        // After the click, holding d moves Box2 over 4 units while Owen stays near where he was.
        Vector3 owen = At("OwenOfficial");
        Hold("d", 0.5f);
        Near(owen, At("OwenOfficial"));
        Assert.True(At("Box2").x > box.x + 4);
        // Space ends the control: Owen holds still for a second, then d moves him again and Box2
        // has no BoxGantsController left.
        Key("space");
        Wait(1);
        Near(owen, At("OwenOfficial"));
        Hold("d", 0.5f);
        Assert.True(At("OwenOfficial").x > owen.x + 2);
        Assert.Null(Get<BoxGantsController>("Box2"));
    }

    [Fact]
    public void TheRobotIsSetDownSentByAClickAndRecalled()
    {
        PickUp("RobotPiece1", "RobotPiece2", "RobotPiece3");
        Key("4");
        // Selecting the robot shows RobotVisual on Owen; r swaps it for Robot(Clone) at
        // RobotOnGround.
        Assert.NotNull(Find("RobotVisual(Clone)"));
        Key("r");
        Assert.Null(Find("RobotVisual(Clone)"));
        Near(At("RobotOnGround"), At("Robot(Clone)"));
        Click("CameraTarget");
        Wait(4);
        Near(At("CameraTarget"), At("Robot(Clone)"));
        // After the robot reaches CameraTarget, r destroys it and puts RobotVisual back at
        // RobotOnOwen.
        Key("r");
        Assert.Null(Find("Robot(Clone)"));
        Near(At("RobotOnOwen"), At("RobotVisual(Clone)"));
    }

    [Fact]
    public void TheRobotStaysOnOwenWhileHeIsBelowTheFloor()
    {
        PickUp("RobotPiece1", "RobotPiece2", "RobotPiece3");
        Key("4");
        // With Owen moved to y -5, below the floor, r leaves the robot on him.
        Find("OwenOfficial").transform.position = new Vector3(0, -5, -20);
        Key("r");
        Assert.Null(Find("Robot(Clone)"));
        Assert.NotNull(Find("RobotVisual(Clone)"));
    }
}
