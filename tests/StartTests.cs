/*
 * Checks what the game scene builds on load and how the bird reacts to the first tap. Values
 * written to PlayerPrefs before LoadScene must show up in savedData, and the platform queue must
 * hold five entries led by the StartPlatform, with each later one above the bird.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests : EngineTest
{
    [Fact]
    public void startLoadsSavedDataSpawnsTheBirdAndStacksThePlatforms()
    {
        PlayerPrefs.SetFloat("HighestHeight", 42);
        PlayerPrefs.SetInt("Coins", 7);
        Host.LoadScene("GameScene");
        Host.Step();

        InGamePlayerData run = DataController.instance.inGameData;
        Assert.Equal(42, DataController.instance.savedData.highestHeight);
        Assert.Equal(7, DataController.instance.savedData.coins);
        Assert.Equal("Player", bird.tag);
        Assert.Equal(find("StartPoint").transform.position, bird.transform.position);
        Assert.Single(run.startPlatforms);
        Assert.Equal(new[] { 2, 2, 2 }, run.allPlatforms.Select(p => p.Length));
        AudioSource bgm = get<AudioSource>("Managers/BGM");
        Assert.True(bgm.isPlaying && bgm.loop);
        Assert.Equal("BGM", bgm.clip.name);
        Assert.Equal(5, run.platformQueue.Count);
        Assert.Equal("StartPlatform", run.platformQueue.Peek().tag);
        Assert.All(run.platformQueue.Skip(1), p => Assert.True(p.transform.position.y > bird.transform.position.y));
    }

    [Fact]
    public void aTapGivesTheBirdGravityAPushDownAndASpin()
    {
        Host.LoadScene("GameScene");
        Host.Step();
        Rigidbody2D body = bird.GetComponent<Rigidbody2D>();
        Assert.Equal(0, body.gravityScale);

        // One press at 540, 960 and a step raise gravityScale from 0 to 2 and give a downward,
        // non-rightward velocity with a positive spin.
        Host.MouseDown(540, 960);
        Host.Step();
        Host.MouseUp();

        Assert.Equal(2, body.gravityScale);
        Assert.True(body.velocity.y < 0 && body.velocity.x <= 0);
        Assert.True(body.angularVelocity > 0);
    }
}
