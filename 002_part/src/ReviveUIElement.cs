/*
 * Coin-paid revive button and base class for the ad version. On each death it moves up and sets
 * whether it can be pressed. reviveCondition spends reviveCost coins and starts revive, whose
 * coroutine waits, raises onRevive and onReviveTimed, then puts the bird on the RevivePoint of the
 * platform at the front of platformQueue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ReviveUIElement : UIElement {
    protected Button button;

    #region delegates and events
    public static event ReviveTrigger onRevive;
    public delegate void ReviveTrigger();

    public static event ReviveTimedTrigger onReviveTimed;
    public delegate void ReviveTimedTrigger(float waitTime);
    #endregion

    override protected void Start()
    {
        base.Start();
        button = GetComponent<Button>();
    }

    protected virtual void OnEnable()
    {
        TriggerPlayerDeath.onDeath += moveUpUIElement;
        TriggerPlayerDeath.onDeath += checkReviveConditionText;
    }

    protected virtual void OnDisable()
    {
        TriggerPlayerDeath.onDeath -= moveUpUIElement;
        TriggerPlayerDeath.onDeath -= checkReviveConditionText;
    }

    protected virtual void OnDestroy()
    {
        TriggerPlayerDeath.onDeath -= moveUpUIElement;
        TriggerPlayerDeath.onDeath -= checkReviveConditionText;
    }

    public void reviveCondition(float waitTime)
    {
        if (DataController.instance.savedData.coins >= DataController.instance.inGameData.reviveCost) {
            // Coins are deducted and saved before waiting; 7 coins at a cost of 5 leave 2, while 4
            // coins do nothing.
            DataController.instance.savedData.coins -=  DataController.instance.inGameData.reviveCost;
            DataController.instance.SavePlayerPrefs();

            revive(waitTime);
        }
    }

    public void revive(float waitTime)
    {
        StartCoroutine(reviveEnum(waitTime));
    }

    /// <summary>
    /// This method is virtual so ReviveUIAdElement can raise its own events instead of these two.
    /// </summary>
    protected virtual IEnumerator reviveEnum(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        onRevive();
        onReviveTimed(waitTime);

        Transform revivePoint = DataController.instance.inGameData.platformQueue.Peek().transform.Find("RevivePoint");
        // The bird is moved while still inactive and activated afterwards, so it is already at the
        // revive point when it appears.
        DataController.instance.inGameData.bird.transform.position = revivePoint.position;

        DataController.instance.inGameData.bird.SetActive(true);
    }

    virtual protected void checkReviveConditionText ()
    {
        // With the start platform in front, the button stays disabled even with enough coins, and
        // the label still shows the price.
        if (DataController.instance.inGameData.platformQueue.Peek().tag == "StartPlatform") {
            button.interactable = false;
            updateText("Revive (5 eggots)", "ReviveText");
        }
        else if (DataController.instance.inGameData.platformsToBeDestroyed.Count > 0 && DataController.instance.savedData.coins >= DataController.instance.inGameData.reviveCost)
        {            
            // Count is tested before Peek, so an empty collection is never peeked. The button is
            // enabled unless the head is the start platform.
            if (DataController.instance.inGameData.platformsToBeDestroyed.Peek().tag == "StartPlatform")
            {
                button.interactable = false;
            } else
            {
                button.interactable = true;
            }           
            updateText("Revive (5 eggots)", "ReviveText");
        }
        else if (DataController.instance.savedData.coins >= DataController.instance.inGameData.reviveCost) {
            button.interactable = true;
            updateText("Revive (5 eggots)", "ReviveText");
        }
        else {
            // This branch is reached only when coins are below reviveCost.
            button.interactable = false;
            updateText("Not enough eggots", "ReviveText");
        }
    }
}
