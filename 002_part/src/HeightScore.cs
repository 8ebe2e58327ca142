/*
 * Tracks how far this object has climbed above a recorded baseline and stores a new best when
 * either death event fires. Update writes the height into the shared in-game data every frame, and
 * saveStartHeightScore sets the baseline. saveScore compares the height against the saved record
 * and persists it when it is higher.
 */
using UnityEngine;

public class HeightScore : MonoBehaviour
{
    public bool isNewBest;
    public GameObject scoreObject;
    public float startHeightScore;

    private void OnEnable()
    {
        TriggerPlayerDeath.onDeath += saveScore;
        TriggerPlayerDeath.onDeathSecond += saveScore;
    }

    private void OnDisable()
    {
        TriggerPlayerDeath.onDeath -= saveScore;
        TriggerPlayerDeath.onDeathSecond -= saveScore;
    }

    private void OnDestroy()
    {
        TriggerPlayerDeath.onDeath -= saveScore;
        TriggerPlayerDeath.onDeathSecond -= saveScore;
    }

    // Update is called once per frame
    void Update()
    {
        calculateHeightScore();
    }

    public void calculateHeightScore()
    {
        // Heights below the baseline are clamped to zero; for example, a start of 5 and a y of 3
        // give 0.
        if (transform.position.y - startHeightScore < 0)
        {
            DataController.instance.inGameData.currentHeight = 0;
        }
        else
        {
            DataController.instance.inGameData.currentHeight = transform.position.y - startHeightScore;
        }
    }

    public void saveStartHeightScore()
    {
        startHeightScore = transform.position.y;
    }

    public void saveScore()
    {
		// Both values are truncated first, so a height of 12.8 against a best of 12.3 compares 12
		// with 12 and is not a new best.
		if((int)DataController.instance.inGameData.currentHeight > (int)DataController.instance.savedData.highestHeight)
        {
            isNewBest = true;
            DataController.instance.savedData.highestHeight = DataController.instance.inGameData.currentHeight;
			DataController.instance.SavePlayerPrefs ();
        }
    }
}
