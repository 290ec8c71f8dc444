/*
 * Checks rabbit NavMeshAgent behaviour: wandering at speed 3.5 to points within 15 units, pausing
 * at each point, staying on the boards over a minute, and fleeing at speed 6 when Owen comes near
 * before dropping back to 3.5.
 */
using System;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class RabbitTests : GameTest
{
    [Fact]
    public void RabbitsWanderWithinTheirRadiusOnTheBoardsAndPauseAtEachPoint()
    {
        var rabbit = Get<NavMeshAgent>("Rabbit1");
        Assert.Equal(3.5f, rabbit.speed);
        Assert.True(Vector3.Distance(rabbit.transform.position, rabbit.destination) <= 15);
        // Steps at most 300 frames, ending early once the agent has arrived.
        for (int i = 0; i < 300 && rabbit.remainingDistance > 0; i++)
        {
            Host.Frames(1);
        }
        Vector3 point = rabbit.transform.position;
        Near(rabbit.destination, point);
        // The pause lies between 1.9 and 2.1 seconds: still at the point after 1.9, a new
        // destination set by 2.1.
        Wait(1.9f);
        Near(point, rabbit.transform.position);
        Wait(0.2f);
        Assert.True(Vector3.Distance(point, rabbit.destination) > 0.01f);
        Wait(60);
        foreach (Vector3 at in new[] { At("Rabbit1"), At("Rabbit2") })
        {
            // The boards span x from -15 to 15 and z from -10 to 30.
            Assert.True(Math.Abs(at.x) <= 15 && at.z >= -10 && at.z <= 30, $"{at} is off the boards");
        }
    }

    [Fact]
    public void RabbitsFleeFromOwenAtFleeSpeedThenWanderAtNormalSpeed()
    {
        var rabbit = Get<NavMeshAgent>("Rabbit1");
        // Placing Owen at (-13, 20) must switch Rabbit1 to flee speed 6 without a wait.
        Place(-13, 20);
        Assert.Equal(6f, rabbit.speed);
        Wait(1);
        Assert.True(Vector3.Distance(At("OwenOfficial"), rabbit.transform.position) > 8.5f);
        // Fleeing ends within 3.1 seconds of the placement.
        Wait(2.1f);
        Assert.Equal(3.5f, rabbit.speed);
    }
}
