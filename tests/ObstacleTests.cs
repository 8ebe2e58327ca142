/*
 * Checks the platform obstacles in GameScene: spawners that shoot falling objects by chance, the
 * obstacle controllers' lists, the bush, and branches that give way under the bird. platform reads
 * the run's platform queue by position, oldest first. setSpawnChance sets spawnChance on every
 * object listed by each platform's ShootGenerator on every level in allPlatforms.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ObstacleTests : EngineTest
{
    static GameObject platform(int index) { return DataController.instance.inGameData.platformQueue.ElementAt(index); }

    static void setSpawnChance(float chance)
    {
        foreach (GameObject[] level in DataController.instance.inGameData.allPlatforms)
        {
            foreach (GameObject p in level) p.GetComponentInChildren<ShootGenerator>().stuff.ToList().ForEach(s => s.GetComponent<PhysicsObject>().spawnChance = chance);
        }
    }

    [Fact]
    public void spawnersShootTheirObjectsByTheirSpawnChanceAndTrackThem()
    {
        Host.LoadScene("GameScene");
        setSpawnChance(0);
        // With a chance of 0, nothing is shot in 160 frames.
        Host.Step(160);
        Assert.Empty(DataController.instance.inGameData.fallingObjects);

        // With a chance of 100, four objects are shot within 160 frames. Each is unparented and
        // turned 0 or plus or minus 15 degrees, where 345 is -15 wrapped by the modulo.
        setSpawnChance(100);
        Host.Step(160);
        var falling = DataController.instance.inGameData.fallingObjects;
        Assert.Equal(4, falling.Count);
        Assert.All(falling, o => Assert.True(o.transform.parent == null && o.GetComponent<PhysicsObject>() != null));
        Assert.All(falling, o => Assert.Contains((int)System.Math.Round(o.transform.rotation.eulerAngles.z) % 360, new[] { 0, 15, 345 }));

        // A spawner turned off while it waits shoots again once it is turned back on.
        GameObject spawner = platform(1).transform.Find("Spawner").gameObject;
        // Toggling the spawner while it waits must not stop it, and the count reaching 8 means
        // another four objects were shot in the next 160 frames.
        spawner.SetActive(false);
        spawner.SetActive(true);
        Host.Step(160);
        Assert.Equal(8, falling.Count);
    }

    [Fact]
    public void obstacleControllersListTheirDroppablesAndSpawners()
    {
        Host.LoadScene("GameScene");
        // Two steps give the controllers time to fill their lists before they are read.
        Host.Step(2);
        ObstacleController obstacles = platform(1).GetComponent<ObstacleController>();
        Assert.Equal(new[] { "Bush" }, obstacles.droppables.Select(d => d.name));
        Assert.Equal(new[] { "Spawner" }, obstacles.spawners.Select(d => d.name));
    }

    [Fact]
    public void theBushShakesWhenThePlayerEntersAndFallsWhenDropped()
    {
        Host.LoadScene("GameScene");
        Host.Step();
        Transform bush = platform(1).transform.Find("BushHolder/Bush");
        // The bird in the bush makes its holder's scale shake within 5 frames and return to one
        // within 30.
        bird.transform.position = bush.position;
        Host.Step(5);
        Assert.NotEqual(Vector3.one, bush.parent.localScale);
        Host.Step(25);
        Assert.Equal(Vector3.one, bush.parent.localScale);

        // Drop is expected to make the bush fall, so its height decreases over 10 frames.
        bush.GetComponent<Bush>().Drop();
        float y = bush.position.y;
        Host.Step(10);
        Assert.True(bush.position.y < y);
    }

    [Fact]
    public void aBranchUnderTheBirdLosesFrictionByItsWeightAndFalls()
    {
        Host.LoadScene("GameScene");
        Host.Step();
        Transform branch = platform(1).transform.Find("Branch");
        bird.transform.position = branch.position + new Vector3(0, 1, 0);
        Host.Step(5);
        BranchPhysics physics = branch.GetComponent<BranchPhysics>();
        Assert.Same(bird.GetComponent<Bird>(), physics.birdReference);
        // The expected friction of 0.5 is written as 1 minus 5 times 0.1.
        Assert.Equal(1 - 5 * 0.1f, physics.friction, 3);
        Assert.Null(branch.GetComponent<Rigidbody2D>());
        // The branch has no Rigidbody2D while it holds. Six more frames add one, which is how it
        // falls.
        Host.Step(6);
        Assert.NotNull(branch.GetComponent<Rigidbody2D>());
    }
}
