/*
 * Each frame writes the current height, truncated to a whole number, into the "Score" text. On
 * death it fades the ScoreText entry in over scoreTextFadeTime.
 */
using UnityEngine;
using DG.Tweening;

public class ScoreUIElement : UIElement {
    public float scoreTextFadeTime = 0.5f;

    protected override void Start()
    {
        base.Start();
    }

    private void OnEnable()
    {
        TriggerPlayerDeath.onDeath += fadeScoreTextOutIn;
    }

    private void OnDisable()
    {
        TriggerPlayerDeath.onDeath -= fadeScoreTextOutIn;
    }

    private void Destroy()
    {
        TriggerPlayerDeath.onDeath -= fadeScoreTextOutIn;
    }

    void Update()
    {
        updateText(height(), "Score");
    }

    string height ()
    {
        // The cast truncates toward zero, so 3.7 shows as 3.
        return ((int)DataController.instance.inGameData.currentHeight).ToString();
    }

    public void fadeScoreTextOutIn()
    {
        fadeTextIn("ScoreText", scoreTextFadeTime);
    }

    public void fadeScoreTextOut()
    {
        fadeTextOut("ScoreText", scoreTextFadeTime);
    }
}
