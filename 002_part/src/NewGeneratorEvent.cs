/*
 * Drives platform generation and the difficulty level through the static onGeneratePlatform event.
 * Start initialises NewPlatformGenerator, raises the event once and turns off the "SpawnTrigger"
 * child of every platform already queued, then draws the heights at which difficulty steps up.
 * Each frame the event is raised again while the bird is more than destroyHeight above the top of
 * the oldest queued platform. difficultyIncreaseCheck is one of that event's listeners, and any
 * revive event destroys and forgets every tracked falling object.
 */
using UnityEngine;

public class NewGeneratorEvent : MonoBehaviour {
    public delegate void PlatformGeneratorTrigger();

    public static event PlatformGeneratorTrigger onGeneratePlatform;

    private NewPlatformGenerator platformGen;
    private int[] heightDifficulties;

    // Start is called before the first frame update
    void Start() {
        platformGen = GetComponent<NewPlatformGenerator>();
        initialise();
    }

    void Update() {
        generatePlatform();
    }

    void OnEnable() {
        ReviveUIElement.onRevive += destroyAll;
        ReviveMenuUIElement.onRevive += destroyAll;
        ReviveUIAdElement.onReviveAd += destroyAll;
        onGeneratePlatform += difficultyIncreaseCheck;
    }

    void OnDisable() {
        ReviveUIElement.onRevive -= destroyAll;
        ReviveMenuUIElement.onRevive -= destroyAll;
        ReviveUIAdElement.onReviveAd -= destroyAll;
        onGeneratePlatform -= difficultyIncreaseCheck;
    }

    void OnDestroy() {
        ReviveUIElement.onRevive -= destroyAll;
        ReviveMenuUIElement.onRevive -= destroyAll;
        ReviveUIAdElement.onReviveAd -= destroyAll;
        onGeneratePlatform -= difficultyIncreaseCheck;

    }

    private void initialise() {
        platformGen.initialise();
        if(onGeneratePlatform != null) {
            onGeneratePlatform();
        }

        foreach (GameObject platform in DataController.instance.inGameData.platformQueue) {
            Transform spawnTrigger = platform.transform.Find("SpawnTrigger");
            if (spawnTrigger != null) {
                spawnTrigger.gameObject.SetActive(false);
            }
        }
        initialiseDifficultyHeightLevels();
    }

    private void initialiseDifficultyHeightLevels() {
        // Holds one threshold per step between levels: 3 levels give 2 entries, and 1 level gives
        // an empty array, so the level never rises.
        heightDifficulties = new int[DataController.instance.levelsOfDifficulty - 1];

        for(int i=0; i<heightDifficulties.Length; i++) {
            if(i > 0) {
                // Thresholds accumulate; for example, draws of 700 and 600 give steps at heights
                // 700 and 1300.
                heightDifficulties[i] = heightDifficulties[i-1] + Random.Range(DataController.instance.difficultyIncreaseMinHeight, DataController.instance.difficultyIncreaseMaxHeight);
            } else {
                heightDifficulties[i] = Random.Range(DataController.instance.difficultyIncreaseMinHeight, DataController.instance.difficultyIncreaseMaxHeight);
            }

            print("height difficulty: " + heightDifficulties[i]);
        }
    }

    private void generatePlatform() {
        float birdHeight = DataController.instance.inGameData.bird.transform.position.y;
        GameObject p = DataController.instance.inGameData.platformQueue.Peek();
        RectTransform platformTransform = p.GetComponent<RectTransform>();
        float pHeight = platformTransform.rect.height;
        // Top edge of the oldest platform when its pivot is centred: a position of 100 and a
        // height of 40 give 120.
        float pPos = platformTransform.position.y + pHeight / 2;

        
        // Example: with destroyHeight 50, a top edge at 120 and the bird at 175, the gap of 55
        // exceeds 50, so the event fires, and it fires again every frame until the front of the
        // queue changes.
        if (birdHeight - pPos > platformGen.destroyHeight) {
            if(onGeneratePlatform != null) {
                onGeneratePlatform();
            }
        }
    }

    private void difficultyIncreaseCheck() {
        // Still null during the event raised inside initialise, so that first call leaves the
        // level unchanged.
        if(heightDifficulties != null) {
            // Raises the level by at most one per event. Example: with thresholds 700 and 1300, a
            // height of 750 moves level 0 to level 1, and level 2 then needs a height above 1300.
            if (DataController.instance.inGameData.difficultyLevel < DataController.instance.levelsOfDifficulty - 1
                && DataController.instance.inGameData.currentHeight > heightDifficulties[DataController.instance.inGameData.difficultyLevel]) {
                DataController.instance.inGameData.difficultyLevel++;
            }
        }
    }

    public virtual void destroyAll() {
        foreach (GameObject fallingObject in DataController.instance.inGameData.fallingObjects) {
            Destroy(fallingObject);
        }
        // Cleared after the loop because the list cannot be changed while foreach is walking it.
        DataController.instance.inGameData.fallingObjects.Clear();
    }
}
