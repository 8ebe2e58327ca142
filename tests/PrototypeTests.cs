/*
 * Exercises the Prototypes scene, which the constructor loads and steps once. It holds a cloned
 * keyboard bird, a key-controlled bird, a debug bird that logs on landing, a button that logs on
 * mouse down, and a camera that follows the keyboard bird. Tests read wing rotations, body
 * velocities and captured console output.
 */
using UnityEngine;
using Xunit;

public class PrototypeTests : EngineTest
{
    public PrototypeTests()
    {
        Host.LoadScene("Prototypes");
        Host.Step();
    }

    [Fact]
    public void theKeyboardPrototypeRaisesItsWingsFlapsOnReleaseAndCapsItsSpeed()
    {
        GameObject keyboardBird = find("KeyboardBird(Clone)");
        Rigidbody2D body = keyboardBird.GetComponent<Rigidbody2D>();
        Host.KeyDown(KeyCode.Space);
        // Holding Space for 10 frames raises the wings to 270 and 90 degrees. Releasing it adds
        // more than 4 to the upward speed within two frames.
        Host.Step(10);
        Assert.Equal(270, find("KeyboardBird(Clone)/WingLeft").transform.rotation.eulerAngles.z, 1);
        Assert.Equal(90, find("KeyboardBird(Clone)/WingRight").transform.rotation.eulerAngles.z, 1);
        float fall = body.velocity.y;
        Host.KeyUp(KeyCode.Space);
        Host.Step(2);
        Assert.True(body.velocity.y > fall + 4);

        // From 50 and -500, one step brings the speed down to the 20 and -200 limits.
        body.velocity = new Vector2(50, 0);
        body.angularVelocity = -500;
        Host.Step();
        Assert.Equal(20, body.velocity.x, 3);
        Assert.Equal(-200, body.angularVelocity, 1);
    }

    [Fact]
    public void theKeyboardPrototypeIsNoLongerGroundedTwoSecondsAfterLeavingTheGround()
    {
        GameObject keyboardBird = find("KeyboardBird(Clone)");
        Rigidbody2D body = keyboardBird.GetComponent<Rigidbody2D>();
        // After 200 frames the bird has fallen below -6. Turned upside down with gravity off, a
        // 6-frame Tab press and release must leave it moving down.
        Host.Step(200);
        Assert.True(keyboardBird.transform.position.y < -6);
        body.gravityScale = 0;
        body.velocity = Vector2.zero;
        keyboardBird.transform.rotation = Quaternion.Euler(0, 0, 180);
        Host.KeyDown(KeyCode.Tab);
        Host.Step(6);
        Host.KeyUp(KeyCode.Tab);
        Host.Step(2);
        Assert.True(body.velocity.y < 0);
    }

    [Fact]
    public void theKeyControlledPrototypeFlapsWithAAndD()
    {
        Rigidbody2D body = find("CtrlBird").GetComponent<Rigidbody2D>();
        Host.KeyDown(KeyCode.A);
        // Nine frames of A raise the left wing to 270 locally. The release spins the body
        // clockwise while the right wing stays at 0.
        Host.Step(9);
        Assert.Equal(270, find("CtrlBird/WingLeft").transform.localRotation.eulerAngles.z, 1);
        Host.KeyUp(KeyCode.A);
        Host.Step(2);
        Assert.True(body.angularVelocity < 0);
        Assert.Equal(0, find("CtrlBird/WingRight").transform.localRotation.eulerAngles.z, 1);
    }

    [Fact]
    public void theDebugBirdLogsItsVelocityOnTouchingTheGround()
    {
        string written = log(() => Host.Step(100));
        // The logged line shows a zero x speed and a negative y speed.
        Assert.Matches(@"bird velocity: \(0\.00, -[0-9.]+\)", written);
    }

    [Fact]
    public void clickingTheLeftButtonLogsOnMouseDown()
    {
        // The press at (540, 960) logs nothing, and only the one at (60, 1320) logs onMouseDown,
        // once.
        Assert.Equal("", log(() => { Host.MouseDown(540, 960); Host.Step(); Host.MouseUp(); Host.Step(); }));
        Assert.Equal("onMouseDown\n", log(() => { Host.MouseDown(60, 1320); Host.Step(); Host.MouseUp(); Host.Step(); }));
    }

    [Fact]
    public void theCameraRisesWithTheKeyboardBirdAndWrapsIt()
    {
        // Here the run's bird is the prototype keyboard bird, which carries birdKeyboard2.
        GameObject bird = DataController.instance.inGameData.bird, camera = find("Camera");
        for (int i = 0; i < 3; i++)
        {
            Host.KeyDown(KeyCode.Space);
            Host.Step(10);
            Host.KeyUp(KeyCode.Space);
            Host.Step(5);
        }
        Assert.NotNull(bird.GetComponent<birdKeyboard2>());
        Assert.True(camera.transform.position.y > 0.5f);
        // A precision of 0 compares the camera and bird heights rounded to whole units.
        Assert.Equal(bird.transform.position.y, camera.transform.position.y, 0);
        // At x 7, past the right edge, the bird wraps to -6.
        bird.transform.position = new Vector3(7, bird.transform.position.y, 0);
        Host.Step();
        Assert.Equal(-6, bird.transform.position.x, 3);
    }
}
