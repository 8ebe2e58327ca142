/*
 * Turns mobile touches and keyboard keys, delivered through static events on MobileInput and
 * KeyboardInput, into wing actions. Handlers subscribed to the ...Update events start a wing-flap
 * tween on BirdMovementLogic when a touch begins or a key goes down. Handlers subscribed to the
 * ...FixedUpdate events raise OnFlapLeftWing or OnFlapRightWing when the touch ends or the key is
 * released. A flap is therefore a press, which animates the wing, followed by a release, which
 * signals listeners. Subscriptions are added in OnEnable and removed in OnDisable and again in
 * OnDestroy.
 */
using UnityEngine;

public class BirdMovementInput : MonoBehaviour
{
    /// <summary>
    /// The delegate takes no parameters, so listeners learn only which side flapped, from which
    /// event fired.
    /// </summary>
    public delegate void FlapWing();
    public event FlapWing OnFlapLeftWing;
    public event FlapWing OnFlapRightWing;
    /// <summary>
    /// These track whether the left or right key is held: they are set on key down and cleared on
    /// key up by the keyboard movement handlers.
    /// </summary>
    private bool isLeft;
    private bool isRight;
    protected BirdMovementLogic birdMovementLogic;

    protected virtual void Awake()
    {
        isLeft = false;
        isRight = false;
        // The component is looked up on the same GameObject, and every movement handler calls into
        // it, so it must be present there.
        birdMovementLogic = this.GetComponent<BirdMovementLogic>();
    }

    protected virtual void Update()
    {
    }

    /// <summary>
    /// Subclasses that override these lifecycle methods need to call the base version, or the input
    /// subscriptions are not made or removed.
    /// </summary>
    protected virtual void OnEnable()
    {
        MobileInput.onMobileLeftSideClickUpdate += leftMobileMovement;
        MobileInput.onMobileRightSideClickUpdate += rightMobileMovement;

        MobileInput.onMobileLeftSideClickFixedUpdate += leftMobileFlap;
        MobileInput.onMobileRightSideClickFixedUpdate += rightMobileFlap;

        KeyboardInput.onKeyboardLeftSideClickUpdate += leftKeyboardMovement;
        KeyboardInput.onKeyboardRightSideClickUpdate += rightKeyboardMovement;

        KeyboardInput.onKeyboardLeftSideClickFixedUpdate += leftKeyboardFlap;
        KeyboardInput.onKeyboardRightSideClickFixedUpdate += rightKeyboardFlap;

    }

    protected virtual void OnDisable()
    {
        MobileInput.onMobileLeftSideClickUpdate -= leftMobileMovement;
        MobileInput.onMobileRightSideClickUpdate -= rightMobileMovement;

        MobileInput.onMobileLeftSideClickFixedUpdate -= leftMobileFlap;
        MobileInput.onMobileRightSideClickFixedUpdate -= rightMobileFlap;

        KeyboardInput.onKeyboardLeftSideClickUpdate -= leftKeyboardMovement;
        KeyboardInput.onKeyboardRightSideClickUpdate -= rightKeyboardMovement;

        KeyboardInput.onKeyboardLeftSideClickFixedUpdate -= leftKeyboardFlap;
        KeyboardInput.onKeyboardRightSideClickFixedUpdate -= rightKeyboardFlap;

    }

    /// <summary>
    /// This repeats OnDisable; removing a handler that is no longer subscribed has no effect, so
    /// running both is harmless.
    /// </summary>
    protected virtual void OnDestroy()
    {
        MobileInput.onMobileLeftSideClickUpdate -= leftMobileMovement;
        MobileInput.onMobileRightSideClickUpdate -= rightMobileMovement;

        MobileInput.onMobileLeftSideClickFixedUpdate -= leftMobileFlap;
        MobileInput.onMobileRightSideClickFixedUpdate -= rightMobileFlap;

        KeyboardInput.onKeyboardLeftSideClickUpdate -= leftKeyboardMovement;
        KeyboardInput.onKeyboardRightSideClickUpdate -= rightKeyboardMovement;

        KeyboardInput.onKeyboardLeftSideClickFixedUpdate -= leftKeyboardFlap;
        KeyboardInput.onKeyboardRightSideClickFixedUpdate -= rightKeyboardFlap;

    }

    private void leftMobileMovement(Touch touch)
    {
        if (touch.phase == TouchPhase.Began)
        {
            birdMovementLogic.wingFlapTweenLeft(0.2f);
        }
        else if (touch.phase == TouchPhase.Ended)
        {

        }
    }

    private void rightMobileMovement(Touch touch)
    {
        if (touch.phase == TouchPhase.Began)
        {
            birdMovementLogic.wingFlapTweenRight(0.2f);
        }
        else if (touch.phase == TouchPhase.Ended)
        {

        }
    }

    private void rightMobileFlap(Touch touch)
    {
        // The null check is needed because invoking an event that has no subscribers throws a
        // NullReferenceException.
        if (touch.phase == TouchPhase.Ended && OnFlapRightWing != null)
        {
            OnFlapRightWing();
        }
    }

    private void leftMobileFlap(Touch touch)
    {
        if (touch.phase == TouchPhase.Ended && OnFlapLeftWing != null)
        {
            OnFlapLeftWing();
        }
    }

    /// <summary>
    /// KeyboardInput supplies three flags but only down and up are used here; if both are true in
    /// one call, the down branch wins.
    /// </summary>
    private void leftKeyboardMovement(bool isKeyUp, bool isKeyDown, bool isKeyHeld)
    {
        if (isKeyDown)
        {
            isLeft = true;
            birdMovementLogic.wingFlapTweenLeft(0.2f);
        }
        else if (isKeyUp)
        {
            isLeft = false;
        }
    }

    private void rightKeyboardMovement(bool isKeyUp, bool isKeyDown, bool isKeyHeld)
    {
        if (isKeyDown)
        {
            isRight = true;
            birdMovementLogic.wingFlapTweenRight(0.2f);
        }
        else if (isKeyUp)
        {
            isRight = false;
        }
    }

    private void rightKeyboardFlap(bool isKeyUp, bool isKeyDown, bool isKeyHeld)
    {
        // Fires on key release, mirroring the mobile path, which fires on TouchPhase.Ended.
        if (isKeyUp && OnFlapRightWing != null)
        {
            OnFlapRightWing();
        }
    }

    private void leftKeyboardFlap(bool isKeyUp, bool isKeyDown, bool isKeyHeld)
    {
        if (isKeyUp && OnFlapLeftWing != null)
        {
            OnFlapLeftWing();
        }
    }

}
