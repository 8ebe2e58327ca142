/*
 * Each activation plays one expand-and-fade pulse lasting blinkTime. It then restores the starting
 * color and scale and deactivates the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Tap : GameSprite {

    public float blinkTime;

    public Vector3 expandScale;
    public float outLimit = 0.5f;

	// Use this for initialization
	protected override void Start () {
        base.Start();

        // OnEnable runs before Start, so removing blink first avoids the double subscription.
        action -= blink;
        action += blink;
	}

    protected void OnEnable()
    {
        action += blink;
    }

    protected void OnDisable()
    {
        action -= blink;
    }

    protected void OnDestroy()
    {
        action -= blink;
    }

    protected virtual void blink()
    {
        // Detaching first makes the pulse run once per activation; OnEnable reattaches it the next
        // time the object is enabled.
        action -= blink;

        expand(expandScale, blinkTime);
        fade(blinkTime, outLimit);
        StartCoroutine(resetAfterTime(blinkTime));
    }

    IEnumerator resetAfterTime(float seconds)
    {
        yield return new WaitForSeconds(seconds);

        sprite.color = startSpriteColor;
        transform.localScale = startScale;
        gameObject.SetActive(false);
    }
}
