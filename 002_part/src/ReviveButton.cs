using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// On each death, sets whether the revive button can be pressed and fades the noEggs image to
/// signal why.
/// </summary>
public class ReviveButton : UIElement {
    protected Button button;
    public Image noEggs;

    protected virtual void OnEnable()
    {
        TriggerPlayerDeath.onDeath += checkReviveConditionText;
    }

    protected virtual void OnDisable()
    {
        TriggerPlayerDeath.onDeath -= checkReviveConditionText;
    }

    protected virtual void OnDestroy()
    {
        TriggerPlayerDeath.onDeath -= checkReviveConditionText;
    }

    void Start () {
        button = GetComponent<Button>();
    }

    protected virtual void checkReviveConditionText()
    {
        // This test comes first. With the start platform at the front of platformQueue, the button
        // stays disabled even when coins suffice, and noEggs fades to 0.3 alpha over one second.
        if (DataController.instance.inGameData.platformQueue.Peek().tag == "StartPlatform")
        {
            button.interactable = false;
            noEggs.DOFade(0.3f, 1f);
        }
        else if (DataController.instance.savedData.coins >= DataController.instance.inGameData.reviveCost)
        {
            button.interactable = true;
            // A duration of 0 hides noEggs at once.
            noEggs.DOFade(0f, 0f);
        }
        else
        {
            button.interactable = false;
            noEggs.DOFade(1f, 1f);
        }
    }
}
