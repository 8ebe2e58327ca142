/*
 * Each time the object becomes active, it plays one expand-and-fade pulse. It then restores its
 * starting color and scale and deactivates itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Hold : GameSprite
{
    public float expandTime;
    public float fadeTime;

    public Vector3 expandScale;
    public float outLimit = 0.5f;

    // Use this for initialization
    protected override void Start()
    {
        base.Start();

        // On first activation OnEnable has already added slowBlink before Start runs, so removing
        // it first leaves a single subscription.
        action -= slowBlink;
        action += slowBlink;
    }

    protected void OnEnable()
    {
        action += slowBlink;
    }

    protected void OnDisable()
    {
        action -= slowBlink;
    }

    protected void OnDestroy()
    {
        action -= slowBlink;
    }

    protected virtual void slowBlink()
    {
        action -= slowBlink;

        expand(expandScale, expandTime);
        fade(fadeTime, outLimit);
        // Waits for the longer of the two tweens; for example, an expand of 0.3 s and a fade of
        // 0.5 s reset after 0.5 s.
        if (expandTime > fadeTime)
        {
            StartCoroutine(resetAfterTime(expandTime));
        }
        else
        {
            StartCoroutine(resetAfterTime(fadeTime));
        }
    }

    IEnumerator resetAfterTime(float seconds)
    {
        yield return new WaitForSeconds(seconds);

        sprite.color = startSpriteColor;
        transform.localScale = startScale;
        gameObject.SetActive(false);
    }

}
