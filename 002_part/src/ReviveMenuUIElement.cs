/*
 * Death menu with two ways back: spending coins or watching a rewarded ad. Both paths end in
 * reviveEnum, which waits, raises the revive events, puts the bird on the front platform's
 * RevivePoint and sets PlayerCameraDeathPlane.revived, which makes Update hide this menu. The ad
 * path attaches AdManager.onResultSuccess handlers before the ad is shown and removes them once
 * they run or when the menu is disabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ReviveMenuUIElement : UIElement {
    private AdManager adManager;
    public float displayAdTimeInSeconds = 3456;


    #region delegates and events
    public static event ReviveTrigger onRevive;
    public delegate void ReviveTrigger();

    public static event ReviveTimedTrigger onReviveTimed;
    public delegate void ReviveTimedTrigger(float waitTime);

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
            // The cooldown counts down by frame time while this menu is active.
            // resetAdCooldownEnum sets it back to displayAdTimeInSeconds.
            DataController.instance.savedData.adCooldownTime -= Time.deltaTime;
        }

        if (PlayerCameraDeathPlane.revived)
        {
            // Deactivating also runs OnDisable, which drops any AdManager handlers still attached.
            gameObject.SetActive(false);
        }
    }

    protected virtual void OnEnable()
    {
        TriggerPlayerDeath.onDeath += moveUpUIElement;       
    }

    protected virtual void OnDisable()
    {
        TriggerPlayerDeath.onDeath -= moveUpUIElement;

        AdManager.onResultSuccess -= revive;
        AdManager.onResultSuccess -= resetAdCooldown;
    }

    protected virtual void OnDestroy()
    {
        TriggerPlayerDeath.onDeath -= moveUpUIElement;

        AdManager.onResultSuccess -= revive;
        AdManager.onResultSuccess -= resetAdCooldown;
    }

    void resetAdCooldown(float waitTime)
    {
        StartCoroutine(resetAdCooldownEnum(waitTime));
    }

    IEnumerator resetAdCooldownEnum(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        DataController.instance.savedData.adCooldownTime = displayAdTimeInSeconds;
        // The handler removes itself, so a later ad success does not reset the cooldown again.
        AdManager.onResultSuccess -= resetAdCooldown;
    }

    public void restartCurrentMap(float seconds)
    {
        StartCoroutine(reloadCurrentMapCoroutineAfterSeconds(seconds));
    }

    IEnumerator reloadCurrentMapCoroutineAfterSeconds(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public virtual void reviveCondition(float waitTime)
    {
        if (DataController.instance.savedData.coins >= DataController.instance.inGameData.reviveCost)
        {
            // Coins are deducted and saved before the wait starts; for example, 7 coins at a cost
            // of 5 leave 2. If coins fall short, nothing happens.
            DataController.instance.savedData.coins -= DataController.instance.inGameData.reviveCost;
            DataController.instance.SavePlayerPrefs();

            revive(waitTime);
        }


    }

    public virtual void reviveAdCondition(float waitTime)
    {        
        AdManager.onResultSuccess += revive;
        AdManager.onResultSuccess += resetAdCooldown;

        AdManager.successWaitTime = waitTime;
        adManager.ShowAd("rewardedVideo");                       
    }

    public void revive(float waitTime)
    {
        StartCoroutine(reviveEnum(waitTime));      
    }

    protected virtual IEnumerator reviveEnum(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        // These events are raised before the bird moves. In the shown code, PauseUIElement
        // re-enables its button on onRevive, and GameWhiteTransition fades out over waitTime on
        // onReviveTimed.
        onRevive();
        onReviveTimed(waitTime);

        Transform revivePoint = DataController.instance.inGameData.platformQueue.Peek().transform.Find("RevivePoint");
        DataController.instance.inGameData.bird.transform.position = revivePoint.position;

        DataController.instance.inGameData.bird.SetActive(true);

        AdManager.onResultSuccess -= revive;

        PlayerCameraDeathPlane.revived = true;
    }

}
