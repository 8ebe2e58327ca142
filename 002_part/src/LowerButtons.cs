/*
 * Button that fades its image to the given alpha and stays unclickable for UIMoveDuration.
 * disableWhileMoving uses the button that Start caches, so Start must run first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LowerButtons : UIElement
{
    Button button;

    protected override void Start()
    {
        base.Start();
        button = GetComponent<Button>();
    }

    public void disableWhileMoving(float alpha)
    {
        fadeImageTo(alpha);
        button.enabled = false;
        StartCoroutine(disableWhileMovingEnum());
    }

    IEnumerator disableWhileMovingEnum()
    {
        yield return new WaitForSeconds(UIMoveDuration);
        button.enabled = true;
    }
}
