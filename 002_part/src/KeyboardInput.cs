/*
 * Maps two keys to left-side and right-side input, matching the two screen halves on mobile. Both
 * Update and FixedUpdate raise their own pair of static events with the key's up, down and held
 * state. Listeners pick the loop they run in by the event they subscribe to.
 */
using UnityEngine;

public class KeyboardInput : MonoBehaviour
{
    public KeyCode keyboardLeft = KeyCode.Tab;
    public KeyCode keyboardRight = KeyCode.Backslash;

    public delegate void KeyboardLeftSideClickAction(bool isUp, bool isDown, bool isHeld);
    public delegate void KeyboardRightSideClickAction(bool isUp, bool isDown, bool isHeld);

    public static event KeyboardLeftSideClickAction onKeyboardLeftSideClickUpdate;
    public static event KeyboardRightSideClickAction onKeyboardRightSideClickUpdate;

    public static event KeyboardLeftSideClickAction onKeyboardLeftSideClickFixedUpdate;
    public static event KeyboardRightSideClickAction onKeyboardRightSideClickFixedUpdate;

    void Update()
    {
        // Right is raised before left here but after left in FixedUpdate, so listeners should not
        // depend on the order between the two sides.
        keyboardRightSideClickUpdate();
        keyboardLeftSideClickUpdate();
    }

    /// <summary>
    /// GetKeyUp and GetKeyDown are true only for the frame in which the key changed. In FixedUpdate
    /// they can therefore be missed or repeated across physics steps, while the held state stays
    /// dependable.
    /// </summary>
    void FixedUpdate() {
        keyboardLeftSideClickFixedUpdate();
        keyboardRightSideClickFixedUpdate();
    }

    void keyboardLeftSideClickUpdate() {
        if(onKeyboardLeftSideClickUpdate != null) {
            onKeyboardLeftSideClickUpdate(Input.GetKeyUp(keyboardLeft), Input.GetKeyDown(keyboardLeft), Input.GetKey(keyboardLeft));
        }
    }

    void keyboardRightSideClickUpdate() {
        if(onKeyboardRightSideClickUpdate != null) {
            onKeyboardRightSideClickUpdate(Input.GetKeyUp(keyboardRight), Input.GetKeyDown(keyboardRight), Input.GetKey(keyboardRight));
        }
    }

    void keyboardLeftSideClickFixedUpdate() {
        if(onKeyboardLeftSideClickFixedUpdate != null) {
            onKeyboardLeftSideClickFixedUpdate(Input.GetKeyUp(keyboardLeft), Input.GetKeyDown(keyboardLeft), Input.GetKey(keyboardLeft));
        }
    }

    void keyboardRightSideClickFixedUpdate() {
        if(onKeyboardRightSideClickFixedUpdate != null) {
            onKeyboardRightSideClickFixedUpdate(Input.GetKeyUp(keyboardRight), Input.GetKeyDown(keyboardRight), Input.GetKey(keyboardRight));
        }
    }
}
