/*
 * Plays Unity Ads and reports how each ad ended through one of three static events, so other
 * scripts can react without a reference to this component. Awake initialises the ad service and
 * resets the shared wait time. ShowAd plays an ad only when the chosen placement is ready, and the
 * result callback fires the event that matches the outcome.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class AdManager : MonoBehaviour
{
    public delegate void ResultSuccess(float waitTime);
    /// <summary>
    /// Subscribers receive successWaitTime, which is 0 after Awake unless other code sets it later.
    /// </summary>
    public static event ResultSuccess onResultSuccess;

    public delegate void ResultSkipped();
    public static event ResultSkipped onResultSkipped;

    public delegate void ResultFailed();
    public static event ResultFailed onResultFailed;

    string gameID = "YOUR_UNITY_ADS_GAME_ID";

    [SerializeField]
    public bool isTestMode = true;
    public static float successWaitTime;

    private void Awake()
    {
        Advertisement.Initialize(gameID, isTestMode);
        successWaitTime = 0;
    }

    public void ShowAd(string zone = "")
    {
        // An empty string becomes null, which is the value the Advertisement calls take when no
        // placement is named.
        if (string.Equals(zone, string.Empty))
        {
            zone = null;
        }
        ShowOptions options = new ShowOptions();
        options.resultCallback = AdCallbackhandler;
        // When no ad is ready, nothing is shown and no event fires.
        if (Advertisement.IsReady(zone))
        {
            Advertisement.Show(zone, options);
        }
    }

    /// <summary>
    /// Runs when the ad closes. Each case fires its event only if it has subscribers, because
    /// invoking a null event would throw.
    /// </summary>
    void AdCallbackhandler(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                if (onResultSuccess != null)
                {
                    onResultSuccess(successWaitTime);
                }
                Debug.Log("Ad Finished. Rewarding player...");
                break;
            case ShowResult.Skipped:
                if (onResultSkipped != null)
                {
                    onResultSkipped();
                }
                Debug.Log("Ad skipped. Son, I am dissapointed in you");
                break;
            case ShowResult.Failed:
                if (onResultFailed != null)
                {
                    onResultFailed();
                }
                Debug.Log("I swear this has never happened to me before");
                break;
        }
    }

    /// <summary>
    /// Freezes game time while an ad plays. It waits one frame before the first isShowing check,
    /// polls every frame after that, and then restores the time scale saved at the start.
    /// </summary>
    IEnumerator WaitForAd()
    {
        float currentTimeScale = Time.timeScale;
        Time.timeScale = 0f;

        yield return null;

        while (Advertisement.isShowing)
        {
            yield return null;
        }

        Time.timeScale = currentTimeScale;
    }
}
