/*
 * Waits the given seconds in a coroutine, saves player prefs through DataController, and then
 * loads GameScene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BackToGame : MonoBehaviour
{
    public void backToGame(float seconds)
    {
        StartCoroutine(backToGameEnum(seconds));
    }

    IEnumerator backToGameEnum(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        DataController.instance.SavePlayerPrefs();
        SceneManager.LoadScene("GameScene");
    }
}
