/*
 * Decides when the best height is shown or hidden during a climb, announcing each change through
 * two static events that carry the fade time. Every frame, Update runs whichever of three checks
 * are still subscribed. The first flashes the score once per scoreDisplayInterval of height, the
 * second makes it permanent as the run nears the best height, and the third removes it once the
 * best is passed. Each check unsubscribes itself when it fires, and the permanent check also
 * removes the periodic one, so each fires at most once per enable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DisplayHighScoreEvent : MonoBehaviour
{
    public delegate void DisplayHighScoreTrigger(float seconds);
    public delegate void RemoveDisplayHighScoreTrigger(float seconds);
    private delegate void TriggerHighScoreEvent();

    public static event DisplayHighScoreTrigger onDisplayHighScore;
    public static event RemoveDisplayHighScoreTrigger onRemoveHighScore;
    private event TriggerHighScoreEvent onTriggerHighScore;



    [Range(0f, 1f)]
    public float percentageBeforePermaScoreDisplay = 0.9f;
    public float scoreDisplayInterval = 1000f;
    public float fadeTimeSeconds = 0.5f;
    public float waitTimeBeforeFadeOut = 2f;

    private float prevScoreTrigger;
    private Coroutine removeHighScoreCoroutine;

    // Start is called before the first frame update
    void Start()
    {
        prevScoreTrigger = 0f;

        // Start runs after OnEnable, so with no stored best height all three checks are removed
        // and no hint shows until the component is enabled again.
        if(DataController.instance.savedData.highestHeight <= 0.001f) {
            onTriggerHighScore -= heightIntervalTrigger;
            onTriggerHighScore -= startPermaHighScoreTrigger;
            onTriggerHighScore -= stopPermaHighScoreTrigger;
            print("no high score yet");
        }
    }

    void OnEnable() {
        onTriggerHighScore += heightIntervalTrigger;
        onTriggerHighScore += startPermaHighScoreTrigger;
        onTriggerHighScore += stopPermaHighScoreTrigger;
    }

    void OnDisable() {
        onTriggerHighScore -= heightIntervalTrigger;
        onTriggerHighScore -= startPermaHighScoreTrigger;
        onTriggerHighScore -= stopPermaHighScoreTrigger;
    }

    void OnDestroy() {
        onTriggerHighScore -= heightIntervalTrigger;
        onTriggerHighScore -= startPermaHighScoreTrigger;
        onTriggerHighScore -= stopPermaHighScoreTrigger;
    }

    // Update is called once per frame
    void Update()
    {
        if(onTriggerHighScore != null) {
            onTriggerHighScore();
        }
    }

    void heightIntervalTrigger() {
        // Example: with an interval of 1000, prevScoreTrigger at 0 and height 1000.5, the hint
        // flashes, and the next flash needs a height above 2000.5.
        if(DataController.instance.inGameData.currentHeight > prevScoreTrigger + scoreDisplayInterval) {
            onDisplayHighScore(fadeTimeSeconds);
            removeHighScoreCoroutine = StartCoroutine(removeHighScoreIEnum(waitTimeBeforeFadeOut));
            prevScoreTrigger = DataController.instance.inGameData.currentHeight;
        }
    }

    void startPermaHighScoreTrigger() {
        // Example: a best height of 2000 and a fraction of 0.9 give a threshold of 1800; any
        // pending fade-out is stopped so the hint stays visible.
        if(DataController.instance.inGameData.currentHeight >= DataController.instance.savedData.highestHeight * percentageBeforePermaScoreDisplay) {
            if(removeHighScoreCoroutine != null) {
                StopCoroutine(removeHighScoreCoroutine);
            }
            onDisplayHighScore(fadeTimeSeconds);
            // Removing handlers during the invocation does not change the delegate list already
            // being called, so stopPermaHighScoreTrigger still runs this frame.
            onTriggerHighScore -= startPermaHighScoreTrigger;
            onTriggerHighScore -= heightIntervalTrigger;
        }
    }

    void stopPermaHighScoreTrigger() {
        // Once the run beats the stored best, the permanent hint fades out after
        // waitTimeBeforeFadeOut seconds.
        if(DataController.instance.inGameData.currentHeight > DataController.instance.savedData.highestHeight) {
            removeHighScoreCoroutine = StartCoroutine(removeHighScoreIEnum(waitTimeBeforeFadeOut));
            onTriggerHighScore -= stopPermaHighScoreTrigger;
        }
    }

    IEnumerator removeHighScoreIEnum(float waitTime) {
        yield return new WaitForSeconds(waitTime);
        onRemoveHighScore(fadeTimeSeconds);
        removeHighScoreCoroutine = null;
    }


}
