/*
 * Shows the saved best height on this element's Text and flashes a "new best" object after a
 * death. Either death event starts a refresh delayed by one frame, followed by showNewBest and a
 * timed hide. DisplayHighScoreEvent fades the texts in or out, and the isNewBest flag on
 * HeightScore is read and cleared here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HighScoreUIElement : UIElement {
    public GameObject newBest;
    public HeightScore heightScore;
    public UIElement deathMenu;
    public float fadeTime = 0.5f;
    public float newBestDelay = 1f;

    private void OnEnable()
    {
        TriggerPlayerDeath.onDeath += showHighScoreOnDeath;
        TriggerPlayerDeath.onDeathSecond += showHighScoreOnDeath;
        DisplayHighScoreEvent.onDisplayHighScore += fadeAllTextsIn;
        DisplayHighScoreEvent.onRemoveHighScore += fadeAllTextsOut;
    }

    private void OnDisable()
    {
        TriggerPlayerDeath.onDeath -= showHighScoreOnDeath;
        TriggerPlayerDeath.onDeathSecond -= showHighScoreOnDeath;
        DisplayHighScoreEvent.onDisplayHighScore -= fadeAllTextsIn;
        DisplayHighScoreEvent.onRemoveHighScore -= fadeAllTextsOut;
    }

    private void OnDestroy()
    {
        TriggerPlayerDeath.onDeath -= showHighScoreOnDeath;
        TriggerPlayerDeath.onDeathSecond -= showHighScoreOnDeath;
        DisplayHighScoreEvent.onDisplayHighScore -= fadeAllTextsIn;
        DisplayHighScoreEvent.onRemoveHighScore -= fadeAllTextsOut;
    }

    // Start is called before the first frame update
    override protected void Start()
    {
        base.Start();
        Text highScoreText;
        // TryGetValue leaves highScoreText null when the entry is absent, and the block is then
        // skipped.
        UITexts.TryGetValue("HighScore", out highScoreText);
        if (highScoreText)
        {
            // Starts the entry fully transparent but keeps its colour, so a later fade can reveal
            // it.
            highScoreText.color = new Color(highScoreText.color.r, highScoreText.color.g, highScoreText.color.b, 0);
            updateHighScoreText();
        }       
    }

    void updateHighScoreText()
    {
        // The cast truncates, so a saved height of 12.9 shows as 12.
        int bestScore = (int)DataController.instance.savedData.highestHeight;
        GetComponent<Text>().text = bestScore.ToString();
    }

    void showHighScoreOnDeath()
    {
        StartCoroutine(showHighScoreAfterSave());
    }

    // HeightScore saves a new best on the same death, after this element has heard of it
    IEnumerator showHighScoreAfterSave()
    {
        yield return null;
        updateHighScoreText();
        showNewBest();
        hideNewBest(newBestDelay);
    }

    public virtual void showNewBest()
    {
        if (heightScore.isNewBest)
        {
            newBest.SetActive(true);
            heightScore.isNewBest = false;
        }
    }

    IEnumerator toggleNewBest(bool state, float seconds)
    {
        yield return new WaitForSeconds(seconds);
        newBest.SetActive(state);       
    }

    public virtual void hideNewBest(float seconds)
    {
        // The hide is scheduled every time, even when showNewBest did not activate the object.
        StartCoroutine( toggleNewBest(false, seconds));
    }
}
