/*
 * Checks the best-height hint, read as the alpha of the UI/HighScore text, while the bird is held
 * at set heights above the score's starting height. start turns off gravity after the game begins,
 * so each climbTo placement stays put for the frames it steps.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HintTests : EngineTest
{
    static float hint { get { return get<Text>("UI/HighScore").color.a; } }

    static void climbTo(float height, int frames)
    {
        bird.transform.position = new Vector3(0, get<HeightScore>("Managers/Camera").startHeightScore + height, 0);
        Host.Step(frames);
    }

    void start()
    {
        startGame();
        bird.GetComponent<Rigidbody2D>().gravityScale = 0;
        bird.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
    }

    [Fact]
    public void theBestHeightFlashesEveryIntervalStaysNearItAndGoesOnceBeaten()
    {
        // The best is stored before the scene loads, so the run starts with a best of 100.
        PlayerPrefs.SetFloat("HighestHeight", 100);
        start();
        // At 15 nothing shows. At each of 25, 50 and 75 the hint is up after 30 frames and gone
        // 120 frames later.
        climbTo(15, 50);
        Assert.Equal(0, hint);
        foreach (float height in new[] { 25f, 50f, 75f })
        {
            climbTo(height, 30);
            Assert.Equal(1, hint);
            Host.Step(120);
            Assert.Equal(0, hint);
        }
        Assert.Equal("100", get<Text>("UI/HighScore").text);

        // Near the best, at 92, the hint stays up through 200 frames instead of flashing.
        climbTo(92, 50);
        Assert.Equal(1, hint);
        Host.Step(200);
        Assert.Equal(1, hint);

        // Past the best, at 105, the hint hides.
        climbTo(105, 150);
        Assert.Equal(0, hint);
    }

    [Fact]
    public void withNoBestHeightNoHintShows()
    {
        // The fresh data path holds no best, so the 25 and 50 marks show nothing.
        start();
        climbTo(25, 30);
        climbTo(50, 30);
        Assert.Equal(0, hint);
    }
}
