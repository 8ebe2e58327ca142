/*
 * Runs a four-stage touch tutorial: taps on the left, taps on the right, a hold on the left, then
 * a hold on the right. At most one MobileInput handler is attached at a time. Each stage counts
 * finished touches in the shared tapCount. On reaching its threshold, a stage resets the count,
 * swaps the visible hint, detaches itself and attaches the next stage.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour {
    public GameObject left;
    public GameObject right;

    private int tapCount;
    public int minTapCount = 3;
    public int minHoldCount = 1;

    void Start()
    {
        tapCount = 0;
    }

    private void OnEnable()
    {
        left.SetActive(true);
        // Each enable restarts at the first stage with only the left hint visible.
        right.SetActive(false);

        MobileInput.onMobileLeftSideClickUpdate += leftTap;
    }

    private void OnDisable()
    {
        // Every stage handler is removed because any one of them may be attached, and removing an
        // absent handler does nothing.
        MobileInput.onMobileLeftSideClickUpdate -= leftTap;
        MobileInput.onMobileRightSideClickUpdate -= rightTap;
        MobileInput.onMobileLeftSideClickUpdate -= leftHold;
        MobileInput.onMobileRightSideClickUpdate -= rightHold;
    }

    private void OnDestroy()
    {
        MobileInput.onMobileLeftSideClickUpdate -= leftTap;
        MobileInput.onMobileRightSideClickUpdate -= rightTap;
        MobileInput.onMobileLeftSideClickUpdate -= leftHold;
        MobileInput.onMobileRightSideClickUpdate -= rightHold;
    }

    private void leftTap(Touch touch)
    {
        // A tap counts only on release. With minTapCount at 3, the third release moves on.
        if (touch.phase == TouchPhase.Began)
        {
            return;
        } else if (touch.phase == TouchPhase.Ended)
        {
            ++tapCount;
            if (tapCount >= minTapCount)
            {
                TutorialUIElement left = this.left.GetComponent<TutorialUIElement>();
                left.resetAlpha();
                // The left hint is relabelled "Hold" now, ready for the left hold stage that
                // follows the right taps.
                left.updateText("Hold", "TutorialText");

                tapCount = 0;
                this.left.SetActive(false);
                this.right.SetActive(true);

                MobileInput.onMobileLeftSideClickUpdate -= leftTap;
                MobileInput.onMobileRightSideClickUpdate += rightTap;
            }
        }
    }

    private void rightTap(Touch touch)
    {
        if (touch.phase == TouchPhase.Began)
        {
            return;
        }
        else if (touch.phase == TouchPhase.Ended)
        {
            ++tapCount;
            if (tapCount >= minTapCount)
            {
                TutorialUIElement right = this.right.GetComponent<TutorialUIElement>();
                right.resetAlpha();
                right.updateText("Hold", "TutorialText");

                tapCount = 0;
                this.right.SetActive(false);
                this.left.SetActive(true);

                MobileInput.onMobileRightSideClickUpdate -= rightTap;
                MobileInput.onMobileLeftSideClickUpdate += leftHold;
            }
        }        
    }

    private void leftHold(Touch touch)
    {
        if (touch.phase == TouchPhase.Began)
        {
            TutorialUIElement left = this.left.GetComponent<TutorialUIElement>();
            // A press starts the charge animation. A release resets it and counts one hold, so
            // with minHoldCount at 1 the first release ends the stage.
            left.charge();            
        }
        else if (touch.phase == TouchPhase.Ended)
        {
            TutorialUIElement left = this.left.GetComponent<TutorialUIElement>();
            left.resetAlpha();
            ++tapCount;
            if (tapCount >= minHoldCount)
            {
                tapCount = 0;

                // fullReset restores the "Tap" text and blinking, so the hint starts fresh if
                // shown again.
                left.fullReset();

                this.left.SetActive(false);
                this.right.SetActive(true);

                MobileInput.onMobileLeftSideClickUpdate -= leftHold;
                MobileInput.onMobileRightSideClickUpdate += rightHold;
            }
        }        
    }

    private void rightHold(Touch touch)
    {
        if (touch.phase == TouchPhase.Began)
        {
            TutorialUIElement right = this.right.GetComponent<TutorialUIElement>();
            right.charge();
        }
        else if (touch.phase == TouchPhase.Ended)
        {
            TutorialUIElement right = this.right.GetComponent<TutorialUIElement>();
            right.resetAlpha();
            ++tapCount;
            if (tapCount >= minHoldCount)
            {
                tapCount = 0;

                right.fullReset();

                this.right.SetActive(false);

                // This is the last stage, so no handler is attached afterwards.
                MobileInput.onMobileRightSideClickUpdate -= rightHold;
            }
        }
    }

}
