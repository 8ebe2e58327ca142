/*
 * Panel for hatching a chance egg, driven by DataController's saved isHatching flag. Start places
 * the panel one IAPUI canvas height lower and tweens it up. While the egg is hatching, the timer
 * shows and the Roll text fades out; otherwise the price shows. Tapping opens a confirmation: yes
 * sets the flag, and no only closes the confirmation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ChanceEgg : UIElement
{
    public GameObject eggPrice;
    public GameObject timer;
    public GameObject confirmation;

    GameObject uiCanvas;

    protected override void Start()
    {
        base.Start();
        uiCanvas = GameObject.Find("IAPUI");
        // The start position and moveDownTweenEndValue use the same offset of minus the canvas
        // height, so moving down returns the panel to where it began.
        rectTransform.anchoredPosition = new Vector2(0, -uiCanvas.GetComponent<RectTransform>().rect.height);
        moveUpTweenEndValue = new Vector2(0, 0);
        moveDownTweenEndValue = new Vector2(0, -uiCanvas.GetComponent<RectTransform>().rect.height);
        moveUpUIElement();
        if (DataController.instance.savedData.isHatching)
        {
            fadeTextOut("Roll", 0.1f);
        }
        else
        {
            fadeTextIn("Roll", 0.1f);
        }
    }

    /// <summary>
    /// OnEnable runs again whenever moveAndEnable reactivates the object, so the timer and price
    /// follow the current value of the flag.
    /// </summary>
    private void OnEnable()
    {
        if (DataController.instance.savedData.isHatching)
        {
            timer.SetActive(true);
            eggPrice.SetActive(false);
        }
        else
        {
            timer.SetActive(false);
            eggPrice.SetActive(true);
        }
    }

    public void moveAndDisable()
    {
        // This check is needed because a coroutine can't start on an inactive object. Deactivation
        // waits UIMoveDuration so the downward tween can finish.
        if (gameObject.activeInHierarchy)
        {
            moveDownUIElement();
            StartCoroutine(moveAndDisableEnum(UIMoveDuration));
        }
    }

    public void moveAndEnable()
    {
        gameObject.SetActive(true);
        moveUpUIElement();
    }

    public void tap()
    {
        if (!DataController.instance.savedData.isHatching)
        {
            confirmation.SetActive(true);
            // The confirmation grows from its current scale. Both yes and no reset it to zero, so
            // the next tap animates it open again.
            confirmation.transform.DOScale(new Vector3(1f, 1f, 1f), 0.1f);
        }
    }

    public void yes()
    {
        timer.SetActive(true);
        confirmation.transform.localScale = new Vector3(0f, 0f, 1f);
        confirmation.SetActive(false);
        fadeTextOut("Roll", 0.1f);
        eggPrice.SetActive(false);
        // Setting isHatching here makes later OnEnable calls show the timer and makes later taps
        // do nothing.
        DataController.instance.savedData.isHatching = true;
    }

    public void no()
    {
        confirmation.transform.localScale = new Vector3(0f, 0f, 1f);
        confirmation.SetActive(false);
    }

    public void afterEggHatched()
    {
        if(DataController.instance.savedData.hatchTimer <= 0f && DataController.instance.savedData.isHatching)
        {
        }
    }

    IEnumerator moveAndDisableEnum(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        gameObject.SetActive(false);
    }
}
