/*
 * Checks how the GameScene bird responds to wing input. Tab and Backslash each flap one wing on
 * release, touches on either screen half do the same, and A, D or a touch chirps. start loads the
 * scene and caches the bird's Rigidbody2D in body, which tests reset between flaps. flap holds a
 * key for one frame and releases it for another. Expected spins are radians per second times
 * Rad2Deg, because Rigidbody2D reports degrees per second.
 */
using UnityEngine;
using Xunit;

public class FlightTests : EngineTest
{
    Rigidbody2D body;

    void start()
    {
        Host.LoadScene("GameScene");
        Host.Step();
        body = bird.GetComponent<Rigidbody2D>();
    }

    void flap(KeyCode key)
    {
        Host.KeyDown(key);
        Host.Step();
        Host.KeyUp(key);
        Host.Step();
    }

    [Fact]
    public void keyUpFlapsUpAndAwayFromThatWing()
    {
        start();
        flap(KeyCode.Tab);
        Assert.True(body.velocity.x > 0 && body.velocity.y > 0);
        // -8 times Rad2Deg is about -458.4 degrees per second. Tab pushes right and spins
        // clockwise, and Backslash gives the mirror image.
        Assert.Equal(-8 * Mathf.Rad2Deg, body.angularVelocity, 1);

        body.velocity = Vector2.zero;
        body.angularVelocity = 0;
        flap(KeyCode.Backslash);
        Assert.True(body.velocity.x < 0 && body.velocity.y > 0);
        Assert.Equal(8 * Mathf.Rad2Deg, body.angularVelocity, 1);
    }

    [Fact]
    public void upsideDownAndSidewaysFlapsUseTheirOwnStrength()
    {
        start();
        // Upside down, the same Tab flap is expected to spin at -100 rather than -8.
        bird.transform.rotation = Quaternion.Euler(0, 0, 180);
        flap(KeyCode.Tab);
        Assert.Equal(-100 * Mathf.Rad2Deg, body.angularVelocity, 1);

        // Tilted to the right beside the start platform's trunk, the upward cast touches it.
        body.angularVelocity = 0;
        // x 4.2 at 270 degrees puts the bird on its side next to the trunk, and the two steps give
        // the cast a chance to register it.
        bird.transform.SetPositionAndRotation(new Vector3(4.2f, 0, 0), Quaternion.Euler(0, 0, 270));
        Host.Step(2);
        flap(KeyCode.Tab);
        Assert.Equal(-10 * Mathf.Rad2Deg, body.angularVelocity, 1);

        // Turned back towards upright, the cast still touches the trunk, but the flaps are normal again.
        body.velocity = Vector2.zero;
        body.angularVelocity = 0;
        bird.transform.SetPositionAndRotation(new Vector3(4.2f, 0, 0), Quaternion.Euler(0, 0, 315));
        Host.Step(2);
        flap(KeyCode.Tab);
        // At 315 degrees the trunk is still touched, but the spin is back to the normal -8.
        Assert.Equal(-8 * Mathf.Rad2Deg, body.angularVelocity, 1);
    }

    [Fact]
    public void aBirdThatDiesSideFlappingFlapsOnceAfterItsRevive()
    {
        startGame();
        body = bird.GetComponent<Rigidbody2D>();
        DataController.instance.savedData.coins = 5;
        bird.transform.SetPositionAndRotation(new Vector3(4.2f, 0, 0), Quaternion.Euler(0, 0, 270));
        Host.Step(2);
        // Moved onto the death plane, the bird is expected to die within 10 frames while still in
        // its sideways state.
        bird.transform.position = find("PlayerCameraDeathPlane").transform.position;
        for (int i = 0; i < 10 && bird.activeSelf; i++) Host.Step();
        Assert.False(bird.activeSelf);
        Host.Step();
        press("ReviveEggButton");
        for (int i = 0; i < 150 && !bird.activeSelf; i++) Host.Step();
        // Set upright and stopped, a single Tab flap must give the normal -8, so no sideways-flap
        // state survived the death.
        bird.transform.rotation = Quaternion.identity;
        Host.Step();
        body.velocity = Vector2.zero;
        body.angularVelocity = 0;
        flap(KeyCode.Tab);
        Assert.Equal(-8 * Mathf.Rad2Deg, body.angularVelocity, 1);
    }

    [Fact]
    public void aFingerOnEitherHalfFlapsThatWingOnRelease()
    {
        start();
        foreach (float x in new[] { 200f, 900f })
        {
            // 200 lies left of x 540 and 900 right of it. The release lowers the spin for the left
            // touch and raises it for the right one, compared with the spin two frames after
            // touching down.
            Host.TouchDown(x);
            Host.Step(2);
            float spin = body.angularVelocity;
            Host.TouchUp();
            Host.Step();
            Assert.True(x < 540 ? body.angularVelocity < spin : body.angularVelocity > spin);
        }
    }

    [Fact]
    public void aTouchInPlayNoLongerPushesTheBirdDown()
    {
        startGame();
        body = bird.GetComponent<Rigidbody2D>();
        body.velocity = Vector2.zero;
        // Held for three frames from rest, a finger must not take the vertical speed below -5.
        Host.TouchDown(200);
        Host.Step(3);
        Assert.True(body.velocity.y > -5);
    }

    [Fact]
    public void aFingerDownOrTheAOrDKeyChirps()
    {
        start();
        AudioSource chirp = bird.GetComponent<AudioSource>();
        BirdSounds sounds = bird.GetComponent<BirdSounds>();
        Host.KeyDown(KeyCode.A);
        Host.Step();
        Assert.True(chirp.isPlaying);
        Assert.Contains(chirp.clip, sounds.chirpingClips);

        Host.KeyUp(KeyCode.A);
        // 20 frames after A is released the clip has stopped, so the next isPlaying check shows a
        // fresh chirp started by the touch.
        Host.Step(20);
        Assert.False(chirp.isPlaying);
        Host.TouchDown(200);
        Host.Step();
        Assert.True(chirp.isPlaying);
    }
}
