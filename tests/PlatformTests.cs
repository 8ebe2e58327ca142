/*
 * Moves the bird up GameScene to check the platform queue. Passing a height makes a new platform
 * and queues the oldest in platformsToBeDestroyed. Climbing further destroys it, and raising
 * currentHeight lifts difficultyLevel so later platforms come from the higher level.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlatformTests : EngineTest
{
    [Fact]
    public void climbingPastTheOldestPlatformRefillsTheQueueAndRaisesTheDifficulty()
    {
        Host.LoadScene("GameScene");
        Host.Step();
        InGamePlayerData run = DataController.instance.inGameData;
        GameObject startPlatform = run.platformQueue.Peek();

        // 6 is the start platform's top: 20 above it the next platform is made and the oldest one
        // waits to be destroyed.
        bird.transform.position = new Vector3(0, 27, 0);
        Host.Step();
        Assert.Equal(5, run.platformQueue.Count);
        Assert.Same(startPlatform, run.platformsToBeDestroyed.Peek());
        Assert.Equal(0, run.difficultyLevel);

        // currentHeight is set to 1000 by hand so the next platform raises the difficulty to 1,
        // and at y 39 the start platform is destroyed.
        run.currentHeight = 1000;
        bird.transform.position = new Vector3(0, 39, 0);
        Host.Step();
        Assert.True(startPlatform == null);
        Assert.Equal(1, run.difficultyLevel);

        // At y 1000 the level reaches 2. The queue still holds 5 platforms, and the newest is
        // taken from the level-2 set.
        bird.transform.position = new Vector3(0, 1000, 0);
        Host.Step(3);
        Assert.Equal(2, run.difficultyLevel);
        Assert.Equal(5, run.platformQueue.Count);
        Assert.StartsWith("Platform2_", run.platformQueue.Last().name);
    }
}
