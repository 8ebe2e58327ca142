/*
 * Tutorial hint whose idle behaviour is the teach delegate, called every frame by Update; null
 * pauses it.
 */
using UnityEngine;
using DG.Tweening;

public class TutorialUIElement : UIElement {
    private delegate void Teach();

    public Color startImageColor;
    public Color startTextColor;

    public float chargeTime = 5f;
    public float blinkTime = 1f;

    private Teach teach;

    // Use this for initialization
    protected override void Start() {
        base.Start();
        elementImage.color = startImageColor;
        teach = blink;        
    }

    private void OnEnable()
    {
        // The null check lets this run when elementImage is not yet set.
        if ( elementImage != null)
        {
            elementImage.color = startImageColor;
        }
    }

    private void Update()
    {
        if (teach != null)
        {
            teach();
        }
    }

    void blink()
    {
        // teach is cleared first so Update does not restart the fades each frame. The coroutine
        // reassigns blink after blinkTime, so the hint fades out and snaps back in a loop.
        teach = null;
        fadeAllImagesOut(blinkTime);
        fadeAllTextsOut(blinkTime);
        StartCoroutine(resetAlphaAfterTime(blinkTime, blink));
    }

    void displayCharge()
    {
        updateTextColor(startTextColor, "TutorialText");
    }

    System.Collections.IEnumerator resetAlphaAfterTime(float seconds, Teach assignment)
    {
        yield return new WaitForSeconds(seconds);
        elementImage.color = startImageColor;
        updateTextColor(startTextColor, "TutorialText");
        teach = assignment;
    }

    public void charge()
    {
        teach = null;
        fadeAllImagesIn(chargeTime);
    }

    public void resetAlpha()
    {
        // After this, displayCharge re-applies startTextColor every frame until teach is
        // reassigned.
        teach = displayCharge;
        stopAllTweens();
        elementImage.color = startImageColor;
    }

    public void fullReset()
    {
        updateText("Tap", "TutorialText");
        teach = blink;
    }
}
