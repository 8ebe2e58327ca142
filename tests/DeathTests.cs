/*
 * Drives the bird's death in GameScene and checks what follows: the saved best height, the death
 * menu's moving panels, the new-best mark, which death event fires after a revive, and the shop
 * entrance fade. fallFrom places the bird high up and steps until it is deactivated, capped at 200
 * frames, then asserts it died. The bird being inactive is taken as the sign of death throughout.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DeathTests : EngineTest
{
    static void fallFrom(float height)
    {
        bird.transform.position = new Vector3(0, height, 0);
        // The cap stops a bird that never dies from looping forever, and the assert after it turns
        // that case into a failure.
        for (int i = 0; i < 200 && bird.activeSelf; i++) Host.Step();
        Assert.False(bird.activeSelf);
    }

    [Fact]
    public void fallingUnderTheCameraKillsTheBirdSavesANewBestAndShowsTheDeathMenu()
    {
        startGame();
        fallFrom(40);
        float best = DataController.instance.savedData.highestHeight;
        // A fall from 40 is expected to record a best above 30, and PlayerPrefs already holds the
        // same value.
        Assert.True(best > 30);
        Assert.Equal(best, PlayerPrefs.GetFloat("HighestHeight"));
        Assert.False(get<Button>("UI/PlayPanel/PauseButton").interactable);

        // After 50 frames the Restart and Revive panels sit at their shown positions and the score
        // text is opaque. After 500 more, the revive panel has moved down to -1920.
        Host.Step(50);
        Assert.Equal(new Vector2(0, -600), ((RectTransform)find("UI/Restart").transform).anchoredPosition);
        Assert.Equal(new Vector2(-270, -250), ((RectTransform)find("UI/Revive").transform).anchoredPosition);
        Assert.Equal(1, get<Text>("UI/Score/ScoreText").color.a);
        Host.Step(500);
        Assert.Equal(new Vector2(-270, -1920), ((RectTransform)find("UI/Revive").transform).anchoredPosition);
    }

    [Fact]
    public void aNewBestShowsItsMarkAndTextAtTheDeathThenTheMarkHides()
    {
        startGame();
        // The mark is read through the component field because GameObject.Find only returns active
        // objects, and the mark is hidden later.
        GameObject newBest = get<HighScoreUIElement>("UI/HighScore").newBest;
        fallFrom(40);
        Host.Step();
        Assert.True(newBest.activeSelf);
        Assert.Equal(((int)DataController.instance.savedData.highestHeight).ToString(), get<Text>("UI/HighScore").text);
        Assert.NotEqual("0", get<Text>("UI/HighScore").text);
        Host.Step(50);
        Assert.False(newBest.activeSelf);
    }

    [Fact]
    public void aDeathAfterTheMenusReviveIsTheSecondDeath()
    {
        int first = 0, second = 0;
        TriggerPlayerDeath.PlayerDeathTrigger countFirst = () => first++, countSecond = () => second++;
        TriggerPlayerDeath.onDeath += countFirst;
        TriggerPlayerDeath.onDeathSecond += countSecond;
        try
        {
            startGame();
            // revived is static and is reset to false by EngineTest. Setting it makes this fall
            // count as the death after a revive, so only onDeathSecond fires, and the best is
            // still saved.
            PlayerCameraDeathPlane.revived = true;
            fallFrom(40);
            Assert.Equal(0, first);
            Assert.Equal(1, second);
            Assert.True(PlayerPrefs.GetFloat("HighestHeight") > 30);
        }
        finally
        {
            TriggerPlayerDeath.onDeath -= countFirst;
            TriggerPlayerDeath.onDeathSecond -= countSecond;
        }
    }

    [Fact]
    public void enteringTheShopFadesToWhiteAndLoadsTheShop()
    {
        Host.LoadScene("GameScene");
        // 60 frames let the white screen settle fully transparent before the bird is moved into
        // the shop entrance.
        Host.Step(60);
        Assert.Equal(0, get<Image>("UI/WhiteScreen").color.a);
        bird.transform.position = find("EnterShop").transform.position;
        Host.Step(10);
        Assert.True(get<Image>("UI/WhiteScreen").color.a > 0);
        Host.Step(20);
        Assert.Equal("IAP", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }
}
