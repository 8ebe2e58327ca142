/*
 * Keeps one instance alive across scene loads that holds both saved progress and the state of the
 * current run. Awake loads the best height and coins from PlayerPrefs and, in any scene but "IAP",
 * spawns the bird and builds a fresh InGamePlayerData around it. PlayerPrefs are written back on
 * pause and on quit, and Update counts the hatch timer down every frame. Save and LoadSave write
 * and read the whole SavedPlayerData as JSON in a file under persistentDataPath, separately from
 * the PlayerPrefs path.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DataController : MonoBehaviour {
    public static DataController instance;
    public SavedPlayerData savedData;
    public InGamePlayerData inGameData;

    public GameObject playerBird;
    public string platformResourceFolder = "Platforms";
    public string startPlatformResourceFolder = "StartPlatforms";
    public int reviveAmount = 5;
    public float hatchSeconds = 120f;

    /// <summary>
    /// Sets how many platform sets InGamePlayerData loads, one per numbered subfolder starting at
    /// 0, and how many height thresholds NewGeneratorEvent draws.
    /// </summary>
    public int levelsOfDifficulty = 3;                                   //platform sets for difficulty
    /// <summary>
    /// Passed to the int overload of Random.Range, which excludes the maximum, so each difficulty
    /// step adds 500 to 999 units of height.
    /// </summary>
    public int difficultyIncreaseMinHeight = 500;
    public int difficultyIncreaseMaxHeight = 1000;

    void Awake() {
        if (instance == null) {
            DontDestroyOnLoad(gameObject);
            instance = this;
        } else if (instance != this) {
            Destroy(gameObject);
        }

        LoadPlayerPrefs();
        
        if(SceneManager.GetActiveScene().name != "IAP") {
            LoadInGameData();
        }
    }

    public void Start() {
        
    }

    void OnApplicationPause() {
        SavePlayerPrefs();
    }
 
    void OnApplicationQuit() {
        SavePlayerPrefs();
    }

    void Update() {
        // The check comes before the subtraction, so the timer can end slightly below zero, for
        // example 0.01 minus a 0.016 frame gives -0.006.
        if(instance.savedData.hatchTimer > 0) {
            instance.savedData.hatchTimer -= Time.deltaTime;
        }
    }

    public void Save() {
        try {
            File.WriteAllText(Application.persistentDataPath + "/PlayerInfo.xml", JsonUtility.ToJson(instance.savedData));
        }
        catch(System.Exception e) {
            Debug.Log(e.Message);
        }
    }

    public void SavePlayerPrefs() {
        PlayerPrefs.SetFloat("HighestHeight", savedData.highestHeight);
        PlayerPrefs.SetInt("Coins", savedData.coins);
    }

    public void LoadSave() {
        if (File.Exists(Application.persistentDataPath + "/PlayerInfo.xml")) {
            instance.savedData = JsonUtility.FromJson<SavedPlayerData>(File.ReadAllText(Application.persistentDataPath + "/PlayerInfo.xml"));
        } else {
            instance.savedData = new SavedPlayerData();
        }
    }

    public void LoadPlayerPrefs() {
        // Starting from defaults keeps missing keys at zero; adCooldownTime, isHatching and
        // hatchTimer are not stored in PlayerPrefs, so they always start at zero here.
        savedData = new SavedPlayerData();

        if(PlayerPrefs.HasKey("HighestHeight")) {
            savedData.highestHeight = PlayerPrefs.GetFloat("HighestHeight");
        }

        if(PlayerPrefs.HasKey("Coins")) {
            savedData.coins = PlayerPrefs.GetInt("Coins");
        }
    }

    public void LoadInGameData() {
        
        // The clone is placed at the prefab's own position and rotation, and the clone rather than
        // the prefab is what later height reads use.
        GameObject bird = Instantiate(instance.playerBird, instance.playerBird.transform.position, instance.playerBird.transform.rotation);
        instance.inGameData = new InGamePlayerData(bird, instance.platformResourceFolder, instance.startPlatformResourceFolder, instance.reviveAmount);
    }
}
