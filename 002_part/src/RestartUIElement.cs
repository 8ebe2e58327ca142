/*
 * Restart button that moves up through the base moveUpUIElement on death, and reloads the active
 * scene by name after a given delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class RestartUIElement : UIElement {

    private void OnEnable()
    {
        // The subscription is held only while enabled. Removing a handler that is not attached
        // does nothing, so the repeat in OnDestroy is harmless.
        TriggerPlayerDeath.onDeath += moveUpUIElement;
    }

    private void OnDisable()
    {
        TriggerPlayerDeath.onDeath -= moveUpUIElement;
    }

    private void OnDestroy()
    {
        TriggerPlayerDeath.onDeath -= moveUpUIElement;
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
}
