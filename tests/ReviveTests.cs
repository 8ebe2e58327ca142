/*
 * Exercises every revive path of the game scene: a test starts a run, lets the bird fall through
 * die until it is deactivated, then revives with eggots or an ad and checks the result with
 * assertRevived. die and assertRevived read and write the shared static bird and
 * DataController.instance, so die must come before any revive press and assertRevived after it.
 * Coins are written straight into savedData before the fall, and the tests then read PlayerPrefs,
 * button interactability and panel texts to confirm what each path costs and unlocks.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class ReviveTests : EngineTest
{
    /// <summary>
    /// Starts a game only when no DataController exists, so a run the test already started is kept;
    /// coins is set before the fall so the death sees that balance.
    /// </summary>
    static void die(int coins = 0, float height = 40)
    {
        if (!DataController.instance) startGame();
        DataController.instance.savedData.coins = coins;
        bird.transform.position = new Vector3(0, height, 0);
        // Steps at most 200 times while the bird is active, requires it to be gone, then steps
        // once more before handing back to the caller.
        for (int i = 0; i < 200 && bird.activeSelf; i++) Host.Step();
        Assert.False(bird.activeSelf);
        Host.Step();
    }

    static void assertRevived()
    {
        // Waits up to 150 steps for the bird to return, then requires it exactly on the
        // RevivePoint of the platform at the front of platformQueue.
        for (int i = 0; i < 150 && !bird.activeSelf; i++) Host.Step();
        Assert.True(bird.activeSelf);
        Assert.Equal(DataController.instance.inGameData.platformQueue.Peek().transform.Find("RevivePoint").position, bird.transform.position);
    }

    static string reviveText(string panel) { return get<Text>("UI/" + panel + "/ReviveText").text; }

    [Fact]
    public void eggotsReviveTheBirdAtTheFrontPlatformAndMoveTheCameraAndPlanes()
    {
        PlayerPrefs.SetInt("Coins", 5);
        startGame();
        die(5);
        Assert.True(get<Button>("UI/Revive").interactable);
        press("Revive");
        Assert.Equal(0, PlayerPrefs.GetInt("Coins"));
        assertRevived();
        Transform revivePoint = DataController.instance.inGameData.platformQueue.Peek().transform.Find("RevivePoint");
        // The physics death plane must end 9 units (8 plus 1) below the revive point, compared to
        // one decimal place; a revive point at y 30 puts it near 21.
        Assert.Equal(revivePoint.position.y - 8 - 1, find("PhysicsCameraDeathPlane").transform.position.y, 1);
        // The 0.01 slack absorbs float error in the camera's 4-unit floor below the revive point.
        Assert.True(find("Managers/Camera").transform.position.y >= revivePoint.position.y - 4 - 0.01f);
        Assert.Empty(DataController.instance.inGameData.fallingObjects);
        Assert.True(get<Button>("PauseButton").interactable);
    }

    static string platforms()
    {
        InGamePlayerData run = DataController.instance.inGameData;
        return string.Join(" ", run.platformsToBeDestroyed.Concat(run.platformQueue).Select(p => p.name + "@" + p.transform.position.y));
    }

    [Fact]
    public void aReviveRebuildsTheSamePlatformsInTheSamePlaces()
    {
        startGame();
        bird.transform.position = new Vector3(0, 27, 0);
        Host.Step();
        die(5);
        // platforms() lists names with heights, platforms to be destroyed first, so string
        // equality after the revive means the same platforms stand at the same heights.
        string before = platforms();
        Assert.DoesNotContain("StartPlatform", before);
        press("Revive");
        assertRevived();
        Assert.Equal(before, platforms());
    }

    [Fact]
    public void withTooFewEggotsNothingRevivesAndTheButtonsSaySo()
    {
        startGame();
        // Four coins at height 0 must leave both revive buttons disabled, and 50 steps later
        // NoEggs has alpha 0.3.
        die(4, 0);
        Assert.False(get<Button>("UI/Revive").interactable);
        Assert.False(get<Button>("UI/ReviveButton").interactable);
        Host.Step(50);
        Assert.Equal(0.3f, get<Image>("NoEggs").color.a, 3);

        bird.SetActive(true);
        bird.transform.position = new Vector3(0, 27, 0);
        Host.Step();
        die(4, 27);
        Assert.Equal("Not enough eggots", reviveText("Revive"));
        Assert.False(get<Button>("UI/Revive").interactable);
        Host.Step(50);
        // A second death at height 27 shows the not-enough text and brings NoEggs to full alpha.
        Assert.Equal(1, get<Image>("NoEggs").color.a, 3);
        // Calling reviveCondition(1) directly must neither revive the bird nor spend any of the
        // four coins.
        get<ReviveUIElement>("UI/Revive").reviveCondition(1);
        Host.Step(100);
        Assert.False(bird.activeSelf);
        Assert.Equal(4, DataController.instance.savedData.coins);

        bird.SetActive(true);
        die(5);
        Assert.True(get<Button>("UI/ReviveButton").interactable);
        Assert.Equal(0, get<Image>("NoEggs").color.a, 3);
    }

    [Fact]
    public void theMenusReviveIsTheOneRevive()
    {
        startGame();
        die(5);
        press("ReviveEggButton");
        assertRevived();
        Assert.True(PlayerCameraDeathPlane.revived);
        Host.Step();
        Assert.Null(find("UI/ReviveMenu"));
        Assert.True(bird.activeSelf);
        Assert.True(find("PlayerCameraDeathPlane").transform.position.y < bird.transform.position.y - 1);
    }

    [Fact]
    public void aFinishedAdRevivesAndStartsTheCooldown()
    {
        startGame();
        die();
        Assert.Equal("Revive (Watch an ad!)", reviveText("AdRevive"));
        press("AdRevive");
        assertRevived();
        // The cooldown saved after a finished ad equals displayAdTimeInSeconds, compared to whole
        // units.
        Assert.Equal(get<ReviveUIAdElement>("UI/AdRevive").displayAdTimeInSeconds, DataController.instance.savedData.adCooldownTime, 0);
        die();
        Assert.Equal("No ads at the moment...", reviveText("AdRevive"));
        Assert.False(get<Button>("UI/AdRevive").interactable);
    }

    [Fact]
    public void aSkippedOrFailedAdDoesNotRevive()
    {
        startGame();
        die();
        // Each non-finished result is tried in turn and must leave the bird down with no cooldown;
        // only a Finished result then revives.
        foreach (ShowResult result in new[] { ShowResult.Skipped, ShowResult.Failed })
        {
            Host.AdResult(result);
            press("ReviveAdButton");
            press("AdRevive");
            Host.Step(100);
            Assert.False(bird.activeSelf);
            Assert.Equal(0, DataController.instance.savedData.adCooldownTime);
        }
        Host.AdResult(ShowResult.Finished);
        press("ReviveAdButton");
        assertRevived();
        Assert.True(PlayerCameraDeathPlane.revived);
    }
}
