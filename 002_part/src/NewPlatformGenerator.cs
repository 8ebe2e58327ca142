/*
 * Builds a vertical stack of platforms and keeps its length fixed as play goes on, with every list
 * stored in DataController.instance.inGameData. initialise places the start platform. On each
 * onGeneratePlatform event, the lowest queued platform moves into a short destroy queue, the
 * oldest platform past maxPlatformsToBeDestroyed is destroyed, and the queue is refilled with
 * random prefabs. Prefab indices are recorded next to the objects, so any revive event can rebuild
 * the same layout from platformRegenerateStartSpawnY.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NewPlatformGenerator : MonoBehaviour
{
    /// <summary>
    /// Number of platforms kept in platformQueue; addNewPlatforms loops until the queue reaches
    /// this count.
    /// </summary>
    public int maxQueueSize = 5;
    public float destroyHeight = 20f;
    public float startingSpawnY;
    public int maxPlatformsToBeDestroyed = 1;

    /// <summary>
    /// World y of the bottom edge of the next platform; each normal placement raises it by that
    /// platform's height.
    /// </summary>
    float nextSpawnY;
    /// <summary>
    /// Bottom y of the oldest surviving non-start platform. It begins at the top of the start
    /// platform and rises by each destroyed platform's height.
    /// </summary>
    float platformRegenerateStartSpawnY;

    /// <summary>
    /// The last prefab index picked, used to avoid picking the same prefab twice in a row.
    /// </summary>
    int prevRandIdx = 0;

    /// <summary>
    /// The same handlers are removed in both OnDisable and OnDestroy; removing a handler that is
    /// not attached does nothing on a C# event.
    /// </summary>
    private void OnEnable()
    {
        NewGeneratorEvent.onGeneratePlatform += updatePlatformQueue;
        ReviveUIElement.onRevive += regeneratePlatforms;
        ReviveMenuUIElement.onRevive += regeneratePlatforms;
        ReviveUIAdElement.onReviveAd += regeneratePlatforms;
    }

    private void OnDisable()
    {
        NewGeneratorEvent.onGeneratePlatform -= updatePlatformQueue;
        ReviveUIElement.onRevive -= regeneratePlatforms;
        ReviveMenuUIElement.onRevive -= regeneratePlatforms;
        ReviveUIAdElement.onReviveAd -= regeneratePlatforms;
    }

    private void OnDestroy()
    {
        NewGeneratorEvent.onGeneratePlatform -= updatePlatformQueue;
        ReviveUIElement.onRevive -= regeneratePlatforms;
        ReviveMenuUIElement.onRevive -= regeneratePlatforms;
        ReviveUIAdElement.onReviveAd -= regeneratePlatforms;
    }

    /// <summary>
    /// Centres the start platform on startingSpawnY and raises nextSpawnY by half its height, so
    /// the next platform sits on its top edge. For example, startingSpawnY 0 and height 4 give
    /// nextSpawnY 2. Its index is not recorded because indexList is null.
    /// </summary>
    public void initialise()
    {
        nextSpawnY = startingSpawnY;
        GameObject firstPlatform = generatePlatform(0, null, DataController.instance.inGameData.startPlatforms);
        positionPlatform(ref firstPlatform, DataController.instance.inGameData.platformQueue, 0f);
        platformRegenerateStartSpawnY = nextSpawnY;
    }

    private void updatePlatformQueue()
    {
        // When either list is empty, this step is skipped but the queue is still refilled.
        if (DataController.instance.inGameData.platformQueue.Count > 0 && DataController.instance.inGameData.platformIndex.Count > 0)
        {
            GameObject passedPlatform = DataController.instance.inGameData.platformQueue.Dequeue();
            DataController.instance.inGameData.platformsToBeDestroyed.Enqueue(passedPlatform);
            // The start platform has no entry in platformIndex, so only other platforms move an
            // index across. This keeps both index lists aligned with the non-start objects.
            if (passedPlatform.tag != "StartPlatform")
            {
                DataController.instance.inGameData.platformsToBeDestroyedIndex.AddLast(DataController.instance.inGameData.platformIndex.First.Value);
                DataController.instance.inGameData.platformIndex.RemoveFirst();
            }
            // With maxPlatformsToBeDestroyed at 1, the second passed platform triggers destruction
            // of the first, so one passed platform is kept.
            if (DataController.instance.inGameData.platformsToBeDestroyed.Count > maxPlatformsToBeDestroyed)
            {
                GameObject destroyedPlatform = DataController.instance.inGameData.platformsToBeDestroyed.Dequeue();
                if (destroyedPlatform.tag != "StartPlatform")
                {
                    // For example, a regenerate start of 2 and a destroyed height of 10 move the
                    // start to 12, the bottom of the next surviving platform.
                    platformRegenerateStartSpawnY += destroyedPlatform.GetComponent<RectTransform>().rect.height;
                    DataController.instance.inGameData.platformsToBeDestroyedIndex.RemoveFirst();
                }
                Destroy(destroyedPlatform);
            }
        }
        addNewPlatforms();
    }

    private void addNewPlatforms()
    {
        while (DataController.instance.inGameData.platformQueue.Count < maxQueueSize)
        {
            // Random.Range with int bounds excludes the upper bound, so the result runs from 0 to
            // Length - 1.
            int randomPlatformIndex = UnityEngine.Random.Range(0, DataController.instance.inGameData.allPlatforms[DataController.instance.inGameData.difficultyLevel].
                Length);
            // A repeat of the previous pick moves to the next index and wraps at the end. For
            // example, with 4 prefabs and prevRandIdx 3, a roll of 3 becomes 0. With a single
            // prefab, the wrap returns the same index.
            if (randomPlatformIndex == prevRandIdx)
            {
                randomPlatformIndex++;
                randomPlatformIndex %= (DataController.instance.inGameData.allPlatforms[DataController.instance.inGameData.difficultyLevel].
                    Length);
            }
            prevRandIdx = randomPlatformIndex;
            GameObject newPlatform = generatePlatform(randomPlatformIndex, DataController.instance.inGameData.platformIndex,
                DataController.instance.inGameData.allPlatforms[DataController.instance.inGameData.difficultyLevel]);
            positionPlatform(ref newPlatform, DataController.instance.inGameData.platformQueue);
            // Only the platform that fills the queue is recorded as lastInsertedPlatform, which is
            // the topmost one.
            if (DataController.instance.inGameData.platformQueue.Count >= maxQueueSize)
            {
                DataController.instance.inGameData.lastInsertedPlatform = newPlatform;
            }
        }
    }

    /// <summary>
    /// A null indexList leaves the index untracked; initialise uses this for the start platform.
    /// </summary>
    private GameObject generatePlatform(int index, LinkedList<int> indexList, GameObject[] platformPrefabArray)
    {
        if (indexList != null)
        {
            indexList.AddLast(index);
        }
        return Instantiate(platformPrefabArray[index]);
    }

    /// <summary>
    /// Places the platform's centre half its height above nextSpawnY and then raises nextSpawnY by
    /// the full height, so stacked platforms touch. For example, nextSpawnY 2 and height 10 give a
    /// centre at 7 and a next value of 12.
    /// </summary>
    private void positionPlatform(ref GameObject platform, Queue<GameObject> queue)
    {
        RectTransform platformRect = platform.GetComponent<RectTransform>();
        float platformHeight = platformRect.rect.height;
        platformRect.position = new Vector2(0, nextSpawnY + platformHeight / 2);
        queue.Enqueue(platform);
        nextSpawnY += platformHeight;
    }

    /// <summary>
    /// Places the centre at nextSpawnY plus height but raises nextSpawnY by only half the platform
    /// height; initialise passes 0.
    /// </summary>
    private void positionPlatform(ref GameObject platform, Queue<GameObject> queue, float height)
    {
        //for starting platform only
        RectTransform platformRect = platform.GetComponent<RectTransform>();
        float platformHeight = platformRect.rect.height;
        platformRect.position = new Vector2(0, nextSpawnY + height);
        queue.Enqueue(platform);
        nextSpawnY += platformHeight / 2;
    }

    /// <summary>
    /// Destroys every queued object and every object waiting for destruction, including the start
    /// platform, which has no index and is not re-created. It then rebuilds from the recorded
    /// indices upward from platformRegenerateStartSpawnY, first the passed platforms and then the
    /// queued ones, in their original order.
    /// </summary>
    private void regeneratePlatforms()
    {
        nextSpawnY = platformRegenerateStartSpawnY;
        while(DataController.instance.inGameData.platformQueue.Count > 0)
        {
            Destroy(DataController.instance.inGameData.platformQueue.Dequeue());
        }
        while (DataController.instance.inGameData.platformsToBeDestroyed.Count > 0)
        {
            Destroy(DataController.instance.inGameData.platformsToBeDestroyed.Dequeue());
        }
        foreach (int idx in DataController.instance.inGameData.platformsToBeDestroyedIndex)
        {
            GameObject p = Instantiate(DataController.instance.inGameData.allPlatforms[DataController.instance.inGameData.difficultyLevel][idx]);
            positionPlatform(ref p, DataController.instance.inGameData.platformsToBeDestroyed);
        }
        foreach (int idx in DataController.instance.inGameData.platformIndex)
        {
            GameObject p = Instantiate(DataController.instance.inGameData.allPlatforms[DataController.instance.inGameData.difficultyLevel][idx]);
            positionPlatform(ref p, DataController.instance.inGameData.platformQueue);
            // Re-created upcoming platforms have their SpawnTrigger child switched off when they
            // have one. Platforms made by addNewPlatforms keep theirs.
            Transform spawnTrigger = p.transform.Find("SpawnTrigger");
            if(spawnTrigger != null)
            {
                spawnTrigger.gameObject.SetActive(false);
            }
            // As in addNewPlatforms, the object that fills the queue to maxQueueSize becomes
            // lastInsertedPlatform.
            if (DataController.instance.inGameData.platformQueue.Count >= maxQueueSize)
            {
                DataController.instance.inGameData.lastInsertedPlatform = p;
            }
        }
    }
}
