/*
 * Checks the GameScene start and its cameras. Entering the start zone raises
 * TriggerGameStart.onGameStart once and turns on the play-time components. The start and play
 * cameras follow the bird vertically and wrap it sideways. The score counts from startHeightScore,
 * and the two death planes track below the camera. The camera property looks up Managers/Camera on
 * each read.
 */
using UnityEngine;
using Xunit;

public class PlayTests : EngineTest
{
    static GameObject camera { get { return find("Managers/Camera"); } }

    [Fact]
    public void theBirdEnteringTheStartZoneStartsTheGameOnce()
    {
        int started = 0;
        TriggerGameStart.GameStartTrigger count = () => started++;
        TriggerGameStart.onGameStart += count;
        try
        {
            startGame();
            Assert.Equal(1, started);
            Assert.True(get<PlayCamera>("Managers/Camera").enabled && get<HeightScore>("Managers/Camera").enabled);
            Assert.True(get<DisplayHighScoreEvent>("Managers/Camera").enabled);
            Assert.Equal(camera.transform.position.y, get<HeightScore>("Managers/Camera").startHeightScore);
            Assert.True(get<BoxCollider2D>("PlayerCameraDeathPlane").enabled && get<BoxCollider2D>("PhysicsCameraDeathPlane").enabled);
            Assert.False(bird.GetComponent<TextTutorialGenerator>().enabled);

            // Leaving the zone and re-entering it, at 10 and then -3, must not start the game a
            // second time.
            bird.transform.position = new Vector3(0, 10, 0);
            Host.Step();
            bird.transform.position = new Vector3(0, -3, 0);
            Host.Step();
            Assert.Equal(1, started);
        }
        finally
        {
            TriggerGameStart.onGameStart -= count;
        }
    }

    [Fact]
    public void theStartCameraStopsAtTheFloorThePlayCameraOnlyRisesAndBothWrapTheBird()
    {
        Host.LoadScene("GameScene");
        Host.Step();
        bird.transform.position = new Vector3(0, 10, 0);
        Host.Step(50);
        Assert.Equal(10, camera.transform.position.y, 1);
        bird.transform.position = new Vector3(0, -20, 0);
        Host.Step(50);
        // At -20 the start camera stops at 2, written as -6 plus the camera's half height of 8, as
        // the death-plane test also uses.
        Assert.Equal(-6 + 8, camera.transform.position.y, 3);

        // At x 6.5, past the right edge, the bird wraps to -6 on the next step, and later -6.5
        // wraps to 6.
        bird.transform.position = new Vector3(6.5f, 0, 0);
        Host.Step();
        Assert.Equal(-6, bird.transform.position.x, 3);

        // The cameras are switched by hand so the play camera can be tested without a real start.
        get<StartCamera>("Managers/Camera").enabled = false;
        get<PlayCamera>("Managers/Camera").enabled = true;
        bird.transform.position = new Vector3(-6.5f, 30, 0);
        Host.Step(50);
        Assert.Equal(30, camera.transform.position.y, 1);
        Assert.Equal(6, bird.transform.position.x, 3);
        // Back at y 0, the play camera stays at 30 because it only rises.
        bird.transform.position = new Vector3(0, 0, 0);
        Host.Step(50);
        Assert.Equal(30, camera.transform.position.y, 1);
    }

    [Fact]
    public void theScoreShowsTheHeightClimbedSinceTheStart()
    {
        startGame();
        float start = get<HeightScore>("Managers/Camera").startHeightScore;
        // With gravity off the bird stays at 25.7, and the score is the whole part of 25.7 minus
        // the start height.
        bird.GetComponent<Rigidbody2D>().gravityScale = 0;
        bird.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        bird.transform.position = new Vector3(0, 25.7f, 0);
        Host.Step(100);
        Assert.Equal(((int)(25.7f - start)).ToString(), get<UnityEngine.UI.Text>("UI/Score").text);
    }

    [Fact]
    public void theDeathPlaneUnderTheCameraFollowsItAndWakesAtTheStart()
    {
        Host.LoadScene("GameScene");
        Host.Step();
        // The physics plane's collider is off until the game starts.
        Assert.False(get<BoxCollider2D>("PhysicsCameraDeathPlane").enabled);
        Host.Step(50);
        // Camera at 2, half its height 8, half the plane 1, offset -2.
        Assert.Equal(2 - 8 - 1 - 2, find("PhysicsCameraDeathPlane").transform.position.y, 2);
        // The player plane sits at 2 - 8 - 1 = -7, without the physics plane's extra -2 offset.
        Assert.Equal(2 - 8 - 1, find("PlayerCameraDeathPlane").transform.position.y, 2);
        startGame();
        Assert.True(get<BoxCollider2D>("PhysicsCameraDeathPlane").enabled);
    }
}
