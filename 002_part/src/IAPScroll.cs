/*
 * Scroll panel that slides up from one IAPUI canvas height below when it starts. It can slide back
 * down and deactivate, or reactivate and slide up again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class IAPScroll : UIElement
{
    GameObject uiCanvas;

    protected override void Start()
    {
        base.Start();
        uiCanvas = GameObject.Find("IAPUI");
        rectTransform.anchoredPosition = new Vector2(0, -uiCanvas.GetComponent<RectTransform>().rect.height);
        moveUpTweenEndValue = new Vector2(0, 0);
        moveDownTweenEndValue = new Vector2(0, -uiCanvas.GetComponent<RectTransform>().rect.height);
        moveUpUIElement();
    }

    public void moveAndDisable()
    {
        // A coroutine can't start on an inactive object. Deactivation waits UIMoveDuration so the
        // slide can end first.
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

    IEnumerator moveAndDisableEnum(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        gameObject.SetActive(false);
    }
}
