/*
 * Pause button that opens the pause UI and stops scaled time. Its Button is made non-interactable
 * on death and interactable again when any of the three revive sources raises its revive event.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseUIElement : UIElement {
    public GameObject playUI;
    public GameObject pauseUI;
    protected Button button;

	protected override void Start () {
        base.Start();
        button = GetComponent<Button>();
    }

    private void OnEnable()
    {
        TriggerPlayerDeath.onDeath += disableGameObject;

        ReviveUIAdElement.onReviveAd += enableGameObject;
        ReviveUIElement.onRevive += enableGameObject;

        ReviveMenuUIElement.onRevive += enableGameObject;
    }

    private void OnDisable()
    {
        TriggerPlayerDeath.onDeath -= disableGameObject;        

        ReviveUIAdElement.onReviveAd -= enableGameObject;
        ReviveUIElement.onRevive -= enableGameObject;

        ReviveMenuUIElement.onRevive -= enableGameObject;
    }

    private void OnDestroy()
    {
        TriggerPlayerDeath.onDeath -= disableGameObject;

        ReviveUIAdElement.onReviveAd -= enableGameObject;
        ReviveUIElement.onRevive -= enableGameObject;

        ReviveMenuUIElement.onRevive -= enableGameObject;
    }

    public void displayPause ()
    {
        pauseUI.SetActive(true);
        // With timeScale at 0, deltaTime-based motion and WaitForSeconds waits halt until
        // PlayUIElement.playGame sets it back to 1.
        Time.timeScale = 0;
        playUI.SetActive(false);
    }

    void disableGameObject()
    {
        button.interactable = false;
    }

    void enableGameObject()
    {
        button.interactable = true;
    }
}
