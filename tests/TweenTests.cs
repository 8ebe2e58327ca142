/*
 * Covers timed animations in the game and IAP scenes by stepping the host a fixed number of times
 * and reading transforms, colours and texts at set points. Each test loads its own scene and
 * drives it with Host key, mouse and touch input; tap presses and releases at an x position with a
 * step after each, and anchored reads a RectTransform's anchoredPosition to follow panels sliding
 * in from below.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TweenTests : EngineTest
{
    static Vector2 anchored(string path) { return ((RectTransform)find(path).transform).anchoredPosition; }

    [Fact]
    public void aWingTurnsOnItsKeyAndEndsWhereItStarted()
    {
        Host.LoadScene("GameScene");
        Host.Step();
        Transform left = bird.transform.Find("WingLeft"), right = bird.transform.Find("WingRight");
        // After 5 steps the left wing reads 320, which is -40 wrapped into Euler's 0 to 360 range,
        // and the right 40; after 5 more the two readings swap.
        Host.KeyDown(KeyCode.Tab);
        Host.KeyDown(KeyCode.Backslash);
        Host.Step(5);
        Assert.Equal(320, left.localRotation.eulerAngles.z, 1);
        Assert.Equal(40, right.localRotation.eulerAngles.z, 1);
        Host.Step(5);
        Assert.Equal(40, left.localRotation.eulerAngles.z, 1);
        Assert.Equal(320, right.localRotation.eulerAngles.z, 1);
    }

    [Fact]
    public void pauseStopsTimePlayResumesAndThePauseRestartLeavesOnlyItsPanel()
    {
        Host.LoadScene("GameScene");
        Host.Step();
        bird.GetComponent<Rigidbody2D>().velocity = new Vector2(1, 0);
        press("PauseButton");
        Vector3 at = bird.transform.position;
        // With time scale 0 the bird, pushed at 1 on x, must not move over 10 steps; after
        // PlayButton it moves again.
        Host.Step(10);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(at, bird.transform.position);
        Assert.Null(find("UI/PlayPanel"));
        press("PlayButton");
        Host.Step(10);
        Assert.Equal(1, Time.timeScale);
        Assert.NotEqual(at, bird.transform.position);
        Assert.Null(find("UI/PausePanel"));

        press("PauseButton");
        press("PauseRestartButton");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(new[] { "Restart_UI" }, find("UI/PausePanel").GetComponentsInChildren<Button>().Select(b => b.name));
    }

    [Fact]
    public void theRestartButtonsReloadTheSceneAfterTheirDelayAndRIsAtOnce()
    {
        Host.LoadScene("GameScene");
        Host.Step();
        // revived is set first so the restart can be seen clearing it; the old bird survives 20
        // steps and is destroyed by 30.
        PlayerCameraDeathPlane.revived = true;
        GameObject first = bird;
        press("RestartButton");
        Host.Step(20);
        Assert.True(first != null);
        Assert.False(PlayerCameraDeathPlane.revived);
        Host.Step(10);
        Assert.True(first == null);

        press("PauseButton");
        press("PauseRestartButton");
        Host.Step();
        press("Restart_UI");
        GameObject second = bird;
        Host.Step(10);
        // Euler z may read 72 or 288 depending on the turn direction, so the smaller of z and 360
        // minus z is compared with 72.
        float turned = find("UI/PausePanel/Restart_UI").transform.rotation.eulerAngles.z;
        Assert.Equal(72, System.Math.Min(turned, 360 - turned), 1);
        Host.Step(20);
        Assert.True(second == null);

        GameObject third = bird;
        // R reloads within one step, unlike the delayed buttons.
        Host.KeyDown(KeyCode.R);
        Host.Step();
        Assert.True(third == null);
    }

    [Fact]
    public void theShopOpensOnTheBirdScrollAndTheLowerButtonsSwitchPanels()
    {
        Host.LoadScene("IAP");
        Host.Step();
        // A panel starts more than 1800 below rest and reaches zero within 50 steps; EggButton
        // stays disabled during its slide and is then enabled at half alpha.
        Assert.True(anchored("IAPUI/IAPScroll").y < -1800);
        Host.Step(50);
        Assert.Equal(Vector2.zero, anchored("IAPUI/IAPScroll"));
        Assert.Null(find("IAPUI/ChanceEgg"));
        Assert.Equal(0, get<Image>("IAPUI/WhiteScreen").color.a);

        press("EggButton");
        Host.Step();
        Assert.True(anchored("IAPUI/ChanceEgg").y < -1800);
        Assert.False(get<Button>("IAPUI/EggButton").enabled);
        Host.Step(50);
        Assert.Equal(Vector2.zero, anchored("IAPUI/ChanceEgg"));
        Assert.Null(find("IAPUI/IAPScroll"));
        Assert.True(get<Button>("IAPUI/EggButton").enabled);
        Assert.Equal(0.5f, get<Image>("IAPUI/EggButton").color.a, 3);

        press("ScrollButton");
        Host.Step(51);
        Assert.Equal(Vector2.zero, anchored("IAPUI/IAPScroll"));
        Assert.Null(find("IAPUI/ChanceEgg"));
    }

    [Fact]
    public void theChanceEggAsksBeforeHatchingAndCountsDown()
    {
        Host.LoadScene("IAP");
        Host.Step(2);
        press("EggButton");
        Host.Step(2);
        // NoButton closes the confirmation without hatching, whereas YesButton starts hatching
        // with a 00:01:59 timer, after which the button opens no confirmation.
        press("ChanceEggButton");
        Host.Step(5);
        Assert.Equal(Vector3.one, find("Confirmation").transform.localScale);
        Assert.Equal(Vector3.one, find("YesButton").transform.localScale);
        press("NoButton");
        Assert.Null(find("Confirmation"));
        Assert.False(DataController.instance.savedData.isHatching);

        press("ChanceEggButton");
        press("YesButton");
        Host.Step(50);
        Assert.True(DataController.instance.savedData.isHatching);
        Assert.Null(find("ChanceEggPrice"));
        Assert.Equal(0, get<Text>("IAPUI/ChanceEgg/Roll").color.a);
        Assert.Equal("00:01:59", get<Text>("IAPUI/ChanceEgg/Timer/Time").text);
        press("ChanceEggButton");
        Assert.Null(find("Confirmation"));
    }

    static void tap(float x)
    {
        Host.TouchDown(x);
        Host.Step();
        Host.TouchUp();
        Host.Step();
    }

    [Fact]
    public void theTutorialLeadsLeftTapsRightTapsThenTheHolds()
    {
        Host.LoadScene("GameScene");
        Host.Step(10);
        Image left = get<Image>("UI/Tutorial/TutorialLeft");
        Assert.True(left.color.a < 1);
        // Three left taps hide the left hint and switch it to Hold; three right taps bring it back
        // and remove TutorialRight.
        for (int i = 0; i < 3; i++) tap(100);
        Assert.False(left.gameObject.activeSelf);
        Assert.Equal("Hold", left.transform.Find("TutorialText").GetComponent<Text>().text);
        for (int i = 0; i < 3; i++) tap(900);
        Assert.True(left.gameObject.activeSelf);
        Assert.False(find("UI/Tutorial/TutorialRight") != null);

        Host.Step(10);
        // Holding 50 steps lifts the hint's alpha above 0.35; releasing resets it to 0.3, restores
        // Tap and hides it.
        Host.TouchDown(100);
        Host.Step(50);
        Assert.True(left.color.a > 0.35f);
        Host.TouchUp();
        Host.Step();
        Assert.Equal(0.3f, left.color.a, 3);
        Assert.Equal("Tap", left.transform.Find("TutorialText").GetComponent<Text>().text);
        Assert.False(left.gameObject.activeSelf);
        Host.TouchDown(900);
        Host.Step();
        Host.TouchUp();
        Host.Step();
        Assert.Null(find("UI/Tutorial/TutorialRight"));
    }

    [Fact]
    public void theTapTextShowsBesideTheBirdOverABranchAndTheTextsHideThemselves()
    {
        Host.LoadScene("GameScene");
        Host.Step();
        Transform branch = DataController.instance.inGameData.platformQueue.ElementAt(1).transform.Find("Branch");
        // One unit above the second platform's Branch, exactly one active Tap clone appears within
        // 3 units of the bird and hides itself within 30 steps.
        bird.transform.position = branch.position + new Vector3(0, 1, 0);
        Host.Step();
        GameObject tap = Host.Objects().Single(o => o.name == "Tap(Clone)" && o.activeSelf);
        Assert.True((tap.transform.position - bird.transform.position).magnitude < 3);
        Host.Step(30);
        Assert.False(tap.activeSelf);

        GameObject hold = Host.Objects().Single(o => o.name == "Hold(Clone)");
        hold.SetActive(true);
        Host.Step(30);
        Assert.Equal(0.5f, hold.GetComponent<SpriteRenderer>().color.a, 3);
        Host.Step(25);
        Assert.False(hold.activeSelf);
        Assert.Equal(Vector3.one, hold.transform.localScale);
    }
}
