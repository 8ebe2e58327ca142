/*
 * Splits touches by screen half and raises static events carrying each Touch, with one pair of
 * events fired from Update and one from FixedUpdate. Every active touch is tested on its own, so
 * two fingers on the same side raise that side's event twice in one call.
 */
using UnityEngine;

public class MobileInput : MonoBehaviour
{
    public delegate void MobileLeftSideClickAction(Touch touch);
    public delegate void MobileRightSideClickAction(Touch touch);

    public static event MobileLeftSideClickAction onMobileLeftSideClickFixedUpdate;
    public static event MobileRightSideClickAction onMobileRightSideClickFixedUpdate;

    public static event MobileLeftSideClickAction onMobileLeftSideClickUpdate;
    public static event MobileRightSideClickAction onMobileRightSideClickUpdate;

    void FixedUpdate() {
        mobileLeftSideTapFixedUpdate();
        mobileRightSideTapFixedUpdate();
    }

    void Update()
    {
        mobileLeftSideTapUpdate();
        mobileRightSideTapUpdate();   
    }

    void mobileLeftSideTapFixedUpdate() {
        if (Input.touchCount > 0) {
            foreach (Touch touch in Input.touches) {
                // Screen.width / 2 uses integer division, so a width of 1081 splits at 540. A
                // touch exactly on the split is neither less nor greater, so it raises no event on
                // either side.
                if (touch.position.x < Screen.width / 2 && onMobileLeftSideClickFixedUpdate != null) {
                    onMobileLeftSideClickFixedUpdate(touch);
                }
            }
        }
    }

    void mobileRightSideTapFixedUpdate() {
        if (Input.touchCount > 0) {
            // Physics steps can run zero or several times per frame, so these events may see the
            // same touch more than once or not at all.
            foreach (Touch touch in Input.touches) {
                if (touch.position.x > Screen.width / 2 && onMobileRightSideClickFixedUpdate != null) {
                    onMobileRightSideClickFixedUpdate(touch);
                }
            }
        }
    }

    void mobileLeftSideTapUpdate() {
        if (Input.touchCount > 0) {
            foreach (Touch touch in Input.touches) {
                if (touch.position.x < Screen.width / 2 && onMobileLeftSideClickUpdate != null) {
                    onMobileLeftSideClickUpdate(touch);
                }
            }
        }
    }

    void mobileRightSideTapUpdate() {
        if (Input.touchCount > 0) {
            foreach (Touch touch in Input.touches) {
                if (touch.position.x > Screen.width / 2 && onMobileRightSideClickUpdate != null) {
                    onMobileRightSideClickUpdate(touch);
                }
            }
        }
    }

}
