using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

/// <summary>
/// Button that reloads the active scene by name after a delay in seconds, and can tween its
/// RectTransform to 180 degrees about Z.
/// </summary>
public class RestartGameUIElement : UIElement {
    private RectTransform rect;

    protected override void Start()
    {
        base.Start();
        rect = GetComponent<RectTransform>();
    }

    public void restartCurrentMap(float seconds)
    {
        StartCoroutine(reloadCurrentMapCoroutineAfterSeconds(seconds));
    }

    IEnumerator reloadCurrentMapCoroutineAfterSeconds(float seconds)
    {
        // WaitForSeconds uses scaled time, so while timeScale is 0 the reload waits until time
        // resumes.
        yield return new WaitForSeconds(seconds);
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        Debug.Log("reloaded");
    }

    public void rotate(float seconds)
    {
        rect.DORotate(new Vector3(0, 0, 180), seconds);
    }

}
