/*
 * Ad-only revive button that reuses ReviveUIElement's button handling and revive flow. Its
 * reviveCondition shows a rewarded ad instead of spending coins, its reviveEnum raises onReviveAd
 * and onReviveAdTimed, and its label reflects the ad cooldown. A successful ad runs revive and
 * resetAdCooldown, and each handler removes itself after running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ReviveUIAdElement : ReviveUIElement {
    private AdManager adManager;
    public float displayAdTimeInSeconds = 3456;

    #region delegates and events
    public static event ReviveTrigger onReviveAd;
    public delegate void ReviveAdTrigger();

    public static event ReviveTimedTrigger onReviveAdTimed;
    public delegate void ReviveAdTimedTrigger(float waitTime);
    #endregion

    override protected void Start()
    {
        base.Start();
        adManager = GameObject.Find("Managers/Advertisement").GetComponent<AdManager>();
    }

    void Update()
    {
        if (DataController.instance.savedData.adCooldownTime > 0) {
            DataController.instance.savedData.adCooldownTime -= Time.deltaTime;
        }
    }

    protected override void OnEnable()
    {
        // These subscriptions replace the base ones without calling base, so each handler is
        // attached once.
        TriggerPlayerDeath.onDeath += moveUpUIElement;
        TriggerPlayerDeath.onDeath += checkReviveConditionText;
    }

    protected override void OnDisable()
    {
        TriggerPlayerDeath.onDeath -= moveUpUIElement;
        TriggerPlayerDeath.onDeath -= checkReviveConditionText;

        AdManager.onResultSuccess -= revive;
        AdManager.onResultSuccess -= resetAdCooldown;
    }

    protected override void OnDestroy()
    {
        TriggerPlayerDeath.onDeath -= moveUpUIElement;
        TriggerPlayerDeath.onDeath -= checkReviveConditionText;

        AdManager.onResultSuccess -= revive;
        AdManager.onResultSuccess -= resetAdCooldown;
    }

    public virtual void reviveCondition(float waitTime)
    {
        // Both handlers are attached before the ad is shown, so a success result reaches them.
        // Until they run, they stay attached until OnDisable removes them.
        AdManager.onResultSuccess += revive;
        AdManager.onResultSuccess += resetAdCooldown;

        AdManager.successWaitTime = waitTime;
        adManager.ShowAd("rewardedVideo");
    }

    void resetAdCooldown(float waitTime)
    {
        StartCoroutine(resetAdCooldownEnum(waitTime));
    }

    IEnumerator resetAdCooldownEnum(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        // Starts a new cooldown. Update counts it down, and checkReviveConditionText disables the
        // button while it is above 0.
        DataController.instance.savedData.adCooldownTime = displayAdTimeInSeconds;
        AdManager.onResultSuccess -= resetAdCooldown;
    }

    protected override IEnumerator reviveEnum(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        onReviveAd();
        onReviveAdTimed(waitTime);

        Transform revivePoint = DataController.instance.inGameData.platformQueue.Peek().transform.Find("RevivePoint");
        DataController.instance.inGameData.bird.transform.position = revivePoint.position;

        DataController.instance.inGameData.bird.SetActive(true);

        // Removing this handler stops a later ad success from reviving the bird again.
        AdManager.onResultSuccess -= revive;
    }

    override protected void checkReviveConditionText()
    {
        // The cooldown is tested before any platform, so with 10 s left the button is disabled
        // with the "No ads" text whatever platform is in front.
        if (DataController.instance.savedData.adCooldownTime > 0)
        {
            button.interactable = false;
            updateText("No ads at the moment...", "ReviveText");
        }
        else if (DataController.instance.inGameData.platformQueue.Peek().tag == "StartPlatform")
        {
            button.interactable = false;
            updateText("Revive (Watch an ad!)", "ReviveText");
        }
        else if (DataController.instance.inGameData.platformsToBeDestroyed.Count > 0)
        {
            // Count was tested first, so Peek never runs on an empty collection. The button is
            // disabled only when that head is the start platform.
            if (DataController.instance.inGameData.platformsToBeDestroyed.Peek().tag == "StartPlatform")
            {
                button.interactable = false;
            }
            else
            {
                button.interactable = true;
            }
            updateText("Revive (Watch an ad!)", "ReviveText");
        }
        else
        {
            button.interactable = true;
            updateText("Revive (Watch an ad!)", "ReviveText");
        }
    }
}
