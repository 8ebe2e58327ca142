/*
 * Holds the state of one run: height, revive cost, difficulty level, the spawned bird, platform
 * queues and falling objects. The constructor loads the start platforms and one prefab array per
 * difficulty level from Resources. It reads levelsOfDifficulty from DataController.instance, so it
 * must only be built after that singleton is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class InGamePlayerData {

    public float currentHeight;
    public int reviveCost;
    public int difficultyLevel;

    public GameObject bird;

    /// <summary>
    /// Platforms currently in play, oldest first; NewGeneratorEvent peeks at the front each frame
    /// to decide when to generate more.
    /// </summary>
    public Queue<GameObject> platformQueue;
    public LinkedList<int> platformIndex;

    public Queue<GameObject> platformsToBeDestroyed;
    public LinkedList<int> platformsToBeDestroyedIndex;

    public GameObject[] startPlatforms;
    public List<GameObject[]> allPlatforms;
    public GameObject lastInsertedPlatform;

    public List<GameObject> fallingObjects;

    public InGamePlayerData(GameObject player, string platformResourceFolder, string startPlatformResourceFolder, int reviveAmount) {
        currentHeight = 0;
        reviveCost = reviveAmount;
        difficultyLevel = 0;

        bird = player;

        platformQueue = new Queue<GameObject>();
        platformIndex = new LinkedList<int>();
        platformsToBeDestroyed = new Queue<GameObject>();
        platformsToBeDestroyedIndex = new LinkedList<int>();

        startPlatforms = Resources.LoadAll<GameObject>(startPlatformResourceFolder);

        allPlatforms = new List<GameObject[]>();
        // allPlatforms[i] holds the prefabs from folder platformResourceFolder + "/" + i, and a
        // missing or empty folder yields an empty array rather than null.
        for (int i = 0; i < DataController.instance.levelsOfDifficulty; i++) {
            allPlatforms.Add(Resources.LoadAll<GameObject>(platformResourceFolder + "/" + i));
        }
        lastInsertedPlatform = null;

        fallingObjects = new List<GameObject>();
    }
}
