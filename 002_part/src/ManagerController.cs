/*
 * Switches the scene from start mode to play mode and starts the background music. Start indexes
 * every child, inactive ones included, by GameObject name, then loops playBGM on the child named
 * "BGM". When TriggerGameStart raises onGameStart, the child named "Camera" has StartCamera turned
 * off, and PlayCamera, HeightScore and DisplayHighScoreEvent turned on. The starting height score
 * is also recorded at that moment.
 */
using System.Collections.Generic;
using UnityEngine;

public class ManagerController : MonoBehaviour
{
    public AudioClip playBGM;
    private Dictionary<string, GameObject> childManagers;

    void Start()
    {
        childManagers = new Dictionary<string, GameObject>();

        // The result includes this object's own transform, and Dictionary.Add throws on a repeated
        // key, so every name in this hierarchy must be unique.
        Transform[] children = GetComponentsInChildren<Transform>(true);

        foreach (Transform child in children) {
            childManagers.Add(child.gameObject.name, child.gameObject);
        }
        enablePlayBGM();
    }

    void OnEnable() {
        // These handlers read childManagers, which is only built in Start, so onGameStart must not
        // fire before Start has run.
        TriggerGameStart.onGameStart += disableStartCamera;
        TriggerGameStart.onGameStart += enablePlayCamera;
    }

    void OnDisable() {
        TriggerGameStart.onGameStart -= disableStartCamera;
        TriggerGameStart.onGameStart -= enablePlayCamera;
    }

    void OnDestroy() {
        TriggerGameStart.onGameStart -= disableStartCamera;
        TriggerGameStart.onGameStart -= enablePlayCamera;
    }

    private void enablePlayCamera() {
        GameObject playCameraObject = null;
        if(childManagers.TryGetValue("Camera", out playCameraObject)) {
            playCameraObject.GetComponent<PlayCamera>().enabled = true;
            playCameraObject.GetComponent<HeightScore>().enabled = true;
            // Taken right after HeightScore is enabled, so the recorded starting value matches the
            // moment play begins.
            playCameraObject.GetComponent<HeightScore>().saveStartHeightScore();
            playCameraObject.GetComponent<DisplayHighScoreEvent>().enabled = true;
        } else {
            print("Play Camera enable error");
        }
    }

    private void enablePlayBGM() {
        GameObject bgmObject = null;
        if (childManagers.TryGetValue("BGM", out bgmObject)) {
            AudioSource bgm = bgmObject.GetComponent<AudioSource>();
            bgm.clip = playBGM;
            bgm.Play();
            bgm.loop = true;
        } else {
            print("BGM retrieval error");
        }
    }

    private void disableStartCamera() {
        GameObject startCameraObject = null;
        if (childManagers.TryGetValue("Camera", out startCameraObject)) {
            startCameraObject.GetComponent<StartCamera>().enabled = false;
        }
        else {
            print("Start camera disable error");
        }
    }
}
