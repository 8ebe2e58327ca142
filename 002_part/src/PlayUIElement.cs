/*
 * Pause-menu buttons: playGame returns to the play UI with time running, and restart hides every
 * pause child except Restart_UI.
 */
using UnityEngine;

public class PlayUIElement : UIElement {
    public GameObject playUI;
    public GameObject pauseUI;

    protected override void Start ()
    {
    }

    void Update ()
    {
    }

    public void playGame ()
    {
        playUI.SetActive(true);
        Time.timeScale = 1;
        pauseUI.SetActive(false);
    }

    public void restart ()
    {
        // GetComponentInChildren checks the object itself first, so this is pauseUI's own
        // Transform and the loop walks its direct children.
        Transform trans = pauseUI.transform.GetComponentInChildren<Transform>();
        foreach (Transform t in trans)
        {
            if (t.gameObject.name != "Restart_UI")
            {
                t.gameObject.SetActive(false);
            }
        }
        Time.timeScale = 1;
    }
}
