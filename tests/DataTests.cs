/*
 * Covers saving, loading and UI behaviour around DataController.instance and its savedData in
 * GameScene and IAP. Persistence is checked two ways. PlayerPrefs are written on pause and quit
 * and read back after Host.Reset. Save writes an XML file under Application.persistentDataPath
 * that LoadSave reads back. The other tests press buttons by name to check the mute flags and the
 * return from the shop, and check that a sparkle removes itself.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class DataTests : EngineTest
{
    [Fact]
    public void playerPrefsAreSavedOnPauseAndQuitAndSurviveARestart()
    {
        Host.LoadScene("GameScene");
        Host.Step();
        DataController.instance.savedData.coins = 12;
        Host.Pause(true);
        // Height is set after the pause, so it can only survive if quitting also saves.
        DataController.instance.savedData.highestHeight = 33;
        Host.Quit();

        // Reset and Register repeat what the EngineTest constructor does, so the values asserted
        // below can only come from stored PlayerPrefs.
        Host.Reset();
        Scenes.Register();
        Host.LoadScene("GameScene");
        Assert.Equal(12, DataController.instance.savedData.coins);
        Assert.Equal(33, DataController.instance.savedData.highestHeight);
    }

    [Fact]
    public void saveAndLoadSaveRoundTripTheWholeSavedDataAndTheHatchTimerCountsDown()
    {
        Host.LoadScene("GameScene");
        SavedPlayerData saved = DataController.instance.savedData;
        saved.coins = 3;
        saved.isHatching = true;
        saved.hatchTimer = 1;
        saved.adCooldownTime = 4;
        DataController.instance.Save();
        // The file lands under the per-test temporary path that EngineTest sets.
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "PlayerInfo.xml")));

        // A fresh SavedPlayerData replaces the old one, so the values checked next must come from
        // the file.
        DataController.instance.savedData = new SavedPlayerData();
        DataController.instance.LoadSave();
        saved = DataController.instance.savedData;
        Assert.Equal(3, saved.coins);
        Assert.True(saved.isHatching);
        Assert.Equal(4, saved.adCooldownTime);

        Host.Step(10);
        // The loaded hatchTimer of 1 drops to 0.8 over 10 steps, so each step takes 0.02 off.
        Assert.Equal(0.8f, saved.hatchTimer, 3);
    }

    [Fact]
    public void theMuteButtonsToggleTheChirpingAndTheMusic()
    {
        Host.LoadScene("GameScene");
        Host.Step();
        press("MuteChirpButton");
        Assert.True(bird.GetComponent<AudioSource>().mute);
        press("MuteChirpButton");
        Assert.False(bird.GetComponent<AudioSource>().mute);
        press("MuteBGMButton");
        Assert.True(get<AudioSource>("Managers/BGM").mute);
    }

    [Fact]
    public void theBackButtonSavesAndReturnsToAFreshRun()
    {
        Host.LoadScene("GameScene");
        Host.Step();
        // The same DataController instance is expected to outlive the trip to IAP and back.
        DataController survivor = DataController.instance;
        GameObject oldBird = bird;
        Host.LoadScene("IAP");
        Host.Step();
        // Coins are set while in the shop, so PlayerPrefs holding 9 afterwards shows that the back
        // button saved.
        survivor.savedData.coins = 9;

        press("BackButton");
        // 26 steps give the return to GameScene time to finish.
        Host.Step(26);

        Assert.Equal("GameScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Equal(9, PlayerPrefs.GetInt("Coins"));
        Assert.Same(survivor, DataController.instance);
        // Unity's overloaded == reports the destroyed old bird as null. The fresh run's queue is
        // expected to be back to 5 platforms.
        Assert.True(oldBird == null && bird != null);
        Assert.Equal(5, survivor.inGameData.platformQueue.Count);
    }

    [Fact]
    public void aSparkleDestroysItselfWhenItsAnimationEnds()
    {
        Animator animator = null;
        // A one-object scene holds only the Animator and SparkleScript, so nothing else can remove
        // the sparkle.
        Host.RegisterScene("Sparkle", () =>
        {
            GameObject sparkle = new GameObject("Sparkle", typeof(Animator), typeof(SparkleScript));
            animator = sparkle.GetComponent<Animator>();
        });
        Host.LoadScene("Sparkle");
        Host.Step();
        Assert.True(animator != null);
        // Playing the End state and stepping once is enough for the sparkle to destroy itself.
        animator.Play("End");
        Host.Step();
        Assert.True(animator == null);
    }
}
