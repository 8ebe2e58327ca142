/*
 * Shows tutorial prompts near the bird until the game starts. Start creates two tap instances, one
 * hold instance and one release instance, all inactive. The downward cast's RayHit event calls
 * spawnTap, which shows a tap prompt on alternating sides when something other than this bird is
 * hit. isSpawned holds one flag per tutorial text, and each flag blocks re-triggering until a
 * coroutine clears it. The game start event turns the component off, and OnDisable then drops both
 * subscriptions.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TextTutorialGenerator : TextGenerator
{
    /* 0: tap text
     * 1: hold text
     * 2: release text
     */
    public GameObject[] tutorialTexts;
    /// <summary>
    /// fixedPosOffsets and waitTime are indexed like tutorialTexts: 0 for tap, 1 for hold and 2 for
    /// release. Each array needs at least three entries.
    /// </summary>
    public Vector3[] fixedPosOffsets;
    public float[] waitTime;

    private bool[] isSpawned;
    private GameObject holdInstance, releaseInstance, tapInstanceLeft, tapInstanceRight;

    private void Start()
    {
        isSpawned = new bool[tutorialTexts.Length];
        for (int i = 0; i < isSpawned.Length; i++)
        {
            isSpawned[i] = false;
        }
        if (tapInstanceLeft == null)
        {
            tapInstanceLeft = Instantiate(tutorialTexts[0], transform.position, transform.rotation);
            tapInstanceLeft.SetActive(false);
        }
        if (tapInstanceRight == null)
        {
            tapInstanceRight = Instantiate(tutorialTexts[0], transform.position, transform.rotation);
            tapInstanceRight.SetActive(false);
        }
        holdInstance = Instantiate(tutorialTexts[1], transform.position, transform.rotation);
        holdInstance.SetActive(false);
        releaseInstance = Instantiate(tutorialTexts[2], transform.position, transform.rotation);
        releaseInstance.SetActive(false);
    }

    private void OnEnable()
    {
        TriggerGameStart.onGameStart += disable;
        // Requires a Bird component on the same GameObject.
        GetComponent<Bird>().DownwardCast.RayHit += spawnTap;
    }

    private void OnDisable()
    {
        TriggerGameStart.onGameStart -= disable;
        GetComponent<Bird>().DownwardCast.RayHit -= spawnTap;
    }

    private void OnDestroy()
    {
        TriggerGameStart.onGameStart -= disable;
        GetComponent<Bird>().DownwardCast.RayHit -= spawnTap;
    }

    IEnumerator spawnTapEnum()
    {
        // Negating the stored x on each call alternates the side. For example, an offset of x 2
        // first becomes -2 and uses the left instance, then +2 and uses the right instance.
        // Range(-1, 2) adds -1, 0 or 1 on each axis.
        fixedPosOffsets[0].x *= -1;
        pos = transform.position + fixedPosOffsets[0] + new Vector3(UnityEngine.Random.Range(-1, 2),
            UnityEngine.Random.Range(-1, 2), 0);
        rot = tutorialTexts[0].transform.rotation;
        if (fixedPosOffsets[0].x < 0)
        {
            tapInstanceLeft.SetActive(true);
            tapInstanceLeft.transform.position = pos;
            tapInstanceLeft.transform.rotation = rot;
        }
        else
        {
            tapInstanceRight.SetActive(true);
            tapInstanceRight.transform.position = pos;
            tapInstanceRight.transform.rotation = rot;
        }
        // The flag clears only after the wait, so at most one tap prompt starts per waitTime[0]
        // seconds.
        yield return new WaitForSeconds(waitTime[0]);
        isSpawned[0] = false;
    }

    IEnumerator spawnHoldEnum()
    {
        pos = transform.position + fixedPosOffsets[1];
        rot = tutorialTexts[1].transform.rotation;
        holdInstance.SetActive(true);
        holdInstance.transform.position = pos;
        holdInstance.transform.rotation = rot;
        yield return new WaitForSeconds(waitTime[1]);
        // Clearing flag 2 after waitTime[1] lets the next spawnHoldRelease call start the release
        // prompt while flag 1 stays set.
        isSpawned[2] = false;
    }

    IEnumerator spawnReleaseEnum()
    {
        pos = transform.position + fixedPosOffsets[2];
        rot = tutorialTexts[2].transform.rotation;
        releaseInstance.SetActive(true);
        releaseInstance.transform.position = pos;
        releaseInstance.transform.rotation = rot;
        yield return new WaitForSeconds(waitTime[2]);
        // Clearing flag 1 after waitTime[2] lets a later spawnHoldRelease call show the hold
        // prompt again.
        isSpawned[1] = false;
    }

    protected virtual void spawnTap(object sender, CustomPhysicsCast.BaseCustomPhysicsCastArgs e)
    {
        if (e.raycastHits2D.Length > 0)
        {
            // Removes hits on this bird's own collider by comparing instance IDs.
            IEnumerable<RaycastHit2D> collidedObjs = e.raycastHits2D.Where(ray =>
            {
                return !ray.collider.gameObject.GetInstanceID().Equals(gameObject.GetInstanceID());
            });
            foreach (RaycastHit2D ray in collidedObjs)
            {
                // After the first qualifying hit sets flag 0, later hits in the same loop do
                // nothing.
                if (ray.collider != null && !isSpawned[0])
                {
                    isSpawned[0] = true;
                    StartCoroutine(spawnTapEnum());
                }
            }
        }
    }

    protected virtual void spawnHoldRelease(RaycastHit2D ray)
    {
        if (ray.collider != null)
        {
            if (!isSpawned[1])
            {
                isSpawned[1] = true;
                isSpawned[2] = true;
                StartCoroutine(spawnHoldEnum());
            }
            if (!isSpawned[2])
            {
                StartCoroutine(spawnReleaseEnum());
            }
        }
    }

    /// <summary>
    /// Handler for TriggerGameStart.onGameStart. Setting enabled to false runs OnDisable, which
    /// unsubscribes both handlers.
    /// </summary>
    protected void disable()
    {
        enabled = false;
    }
}
