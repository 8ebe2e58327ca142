/*
 * Turns left and right flap input into 2D physics impulses on the bird's Rigidbody2D. While the
 * bird is tilted against a trunk or platform, it switches to a separate side-flap response. The
 * bird's upward cast raises RayHit, and swapWingFlap records or clears the object it is touching.
 * swapWingCheck runs each Update and moves the flap handlers between the normal pair and the side
 * pair to match that contact. The hasSwappedWing flag tracks which pair is subscribed, so each
 * swap happens once per change of contact, and the wing tween methods only animate the wings
 * without applying any force.
 */
using System;
using System.Linq;
using CustomPhysicsCast;
using DG.Tweening;
using UnityEngine;

public class BirdMovementLogic : MonoBehaviour
{
    #region member variables - References
    public GameObject WingLeft, WingRight;
    #endregion

    #region member variables - Values / Properties
    [Range(0, 720)]
    public float WINGSPEED = 270;

    [Range(0, 360)]
    public float WINGRANGE = 40;

    public Vector3 WingSpan = new Vector3(0, 0, 40);
    public float NORMALFLAPSTRENGTH = 8f;
    public float SIDEFLAPSTRENGTH = 10f;
    public float UPSIDEDOWNFLAPSTRENGTH = 10f;

    /// <summary>
    /// A flap uses the upside-down response only when the z rotation lies strictly between the two
    /// limits; with both limits at the default 0 no angle qualifies, so the normal response is used
    /// until they are set.
    /// </summary>
    [Range(0f, 359f)]
    public float UpsideDownLowerLimit = 0f;

    [Range(0f, 359f)]
    public float UpsideDownUpperLimit = 0f;


    [Range(1f, 5f)]
    public float Torque = 1f;

    [Range(-1.0f, 1f)]
    public float SidewaysSensitivity = 0.6f;

    [Range(1.0f, 100f)]
    public float SidewaysTorque = 1f;

    /// <summary>
    /// Share of a normal flap's impulse that goes sideways, with the rest going up; at 0.5 and
    /// strength 8 a flap gives 4 up and 4 sideways.
    /// </summary>
    [Range(0f, 1f)]
    public float ForceDistributionX = 0.5f;
    #endregion

    #region member variables - Protected & Internal
    protected Rigidbody2D rb;
    protected Bird bird;
    protected BirdMovementInput birdMovementInput;
    protected float rotLeft, rotRight;
    #endregion

    #region member variables - Private
    /// <summary>
    /// True while SideFlapLeft and SideFlapRight are subscribed to the input events in place of
    /// FlapLeft and FlapRight.
    /// </summary>
    private bool hasSwappedWing = false;
    /// <summary>
    /// Trunk or Platform object found by the last cast while the bird was tilted past
    /// SidewaysSensitivity; null means there is no side contact.
    /// </summary>
    private GameObject SideCollidedObject;
    #endregion

    #region Functions
    protected virtual void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
        bird = GetComponent<Bird>();
        birdMovementInput = GetComponent<BirdMovementInput>();
        hasSwappedWing = false;
    }
    protected virtual void Update()
    {
        swapWingCheck();
    }
    /// <summary>
    /// If a side contact is still recorded when this runs, the next Update swaps these normal
    /// handlers back out.
    /// </summary>
    protected virtual void OnEnable()
    {
        birdMovementInput.OnFlapLeftWing += FlapLeft;
        birdMovementInput.OnFlapRightWing += FlapRight;

        // side check
        bird.RelativeUpwardCast.RayHit += swapWingFlap;
    }
    protected virtual void OnDisable()
    {
        birdMovementInput.OnFlapLeftWing -= FlapLeft;
        birdMovementInput.OnFlapRightWing -= FlapRight;

        birdMovementInput.OnFlapLeftWing -= SideFlapLeft;
        birdMovementInput.OnFlapRightWing -= SideFlapRight;
        // Both handler pairs were removed above, so the flag is reset to match the state that
        // OnEnable sets up.
        hasSwappedWing = false;

        // side check
        bird.RelativeUpwardCast.RayHit -= swapWingFlap;
    }
    protected virtual void OnDestroy()
    {
        birdMovementInput.OnFlapLeftWing -= FlapLeft;
        birdMovementInput.OnFlapRightWing -= FlapRight;

        birdMovementInput.OnFlapLeftWing -= SideFlapLeft;
        birdMovementInput.OnFlapRightWing -= SideFlapRight;

        // side check
        bird.RelativeUpwardCast.RayHit -= swapWingFlap;
    }
    public virtual void FlapLeft()
    {
        // In the upside-down branch the torque is strength squared, so 10 gives -100, against -8
        // for a default normal flap.
        if (transform.rotation.eulerAngles.z > UpsideDownLowerLimit && transform.rotation.eulerAngles.z < UpsideDownUpperLimit)
        {
            float strength = UPSIDEDOWNFLAPSTRENGTH;
            if (rb != null)
            {
                rb.AddRelativeForce(transform.up * strength, ForceMode2D.Impulse);
                rb.AddTorque(-strength * strength, ForceMode2D.Impulse);
            }

        }
        else
        {
            float strength = NORMALFLAPSTRENGTH;
            if (rb != null)
            {
                // The normal flap splits the impulse between local up and local right by
                // ForceDistributionX; the left flap pushes right and turns clockwise (negative
                // torque), and FlapRight mirrors both.
                rb.AddRelativeForce(Vector3.up * strength * (1 - ForceDistributionX), ForceMode2D.Impulse);
                rb.AddRelativeForce(Vector3.right * strength * ForceDistributionX, ForceMode2D.Impulse);
                rb.AddTorque(-strength * Torque, ForceMode2D.Impulse);
            }
        }
    }
    public virtual void FlapRight()
    {
        if (transform.rotation.eulerAngles.z > UpsideDownLowerLimit && transform.rotation.eulerAngles.z < UpsideDownUpperLimit)
        {
            float strength = UPSIDEDOWNFLAPSTRENGTH;
            if (rb != null)
            {
                rb.AddRelativeForce(transform.up * strength, ForceMode2D.Impulse);
                rb.AddTorque(strength * strength, ForceMode2D.Impulse);
            }
        }
        else
        {
            float strength = NORMALFLAPSTRENGTH;
            if (rb != null)
            {
                rb.AddRelativeForce(Vector3.up * strength * (1 - ForceDistributionX), ForceMode2D.Impulse);
                rb.AddRelativeForce(-Vector3.right * strength * ForceDistributionX, ForceMode2D.Impulse);
                rb.AddTorque(strength * Torque, ForceMode2D.Impulse);
            }
        }
    }
    public virtual void SideFlapLeft()
    {
        float strength = SIDEFLAPSTRENGTH;
        if (rb != null)
        {
            // Side flaps push against the bird's up direction, and their torque is scaled by
            // SidewaysTorque rather than Torque.
            rb.AddRelativeForce(transform.up * -strength, ForceMode2D.Impulse);
            rb.AddTorque(-strength * SidewaysTorque, ForceMode2D.Impulse);
        }
    }
    public virtual void SideFlapRight()
    {
        float strength = SIDEFLAPSTRENGTH;
        if (rb != null)
        {
            rb.AddRelativeForce(transform.up * -strength, ForceMode2D.Impulse);
            rb.AddTorque(strength * SidewaysTorque, ForceMode2D.Impulse);
        }
    }
    protected void swapWingCheck()
    {
        // Each branch runs only when the contact state changes, so handlers are never added twice;
        // removing a delegate that is not subscribed does nothing in C#.
        if (SideCollidedObject != null && !hasSwappedWing)
        {
            birdMovementInput.OnFlapLeftWing += SideFlapLeft;
            birdMovementInput.OnFlapRightWing += SideFlapRight;


            birdMovementInput.OnFlapLeftWing -= FlapLeft;
            birdMovementInput.OnFlapRightWing -= FlapRight;

            hasSwappedWing = true;
        }
        if (SideCollidedObject == null && hasSwappedWing)
        {
            birdMovementInput.OnFlapLeftWing -= SideFlapLeft;
            birdMovementInput.OnFlapRightWing -= SideFlapRight;


            birdMovementInput.OnFlapLeftWing += FlapLeft;
            birdMovementInput.OnFlapRightWing += FlapRight;

            hasSwappedWing = false;
        }
    }
    public void swapWingFlap(object sender, BaseCustomPhysicsCastArgs e)
    {
        if (e.raycastHits2D.Length > 0)
        {
            // Hits on the bird's own collider are dropped by instance ID, so the cast does not
            // count the bird itself.
            var collidedObjs = e.raycastHits2D.Where(ray => !ray.collider.gameObject.GetInstanceID().Equals(gameObject.GetInstanceID()));
            foreach (RaycastHit2D ray in collidedObjs)
            {
                // if hit object is trunk or platform.
                if (ray.collider.gameObject.layer.Equals(LayerMask.NameToLayer("Trunk")) ||
                    ray.collider.gameObject.layer.Equals(LayerMask.NameToLayer("Platform")))
                {
                    // The dot of world up with the bird's up is the cosine of its tilt; with
                    // SidewaysSensitivity 0.6 the bird counts as upright up to about 53 degrees,
                    // and the contact is cleared.
                    if (Vector2.Dot(Vector2.up, bird.transform.up) > SidewaysSensitivity)
                    {
                        SideCollidedObject = null;
                        return;
                    }
                    // Only the first Trunk or Platform hit in the filtered order decides the
                    // result; hits on other layers are skipped.
                    SideCollidedObject = ray.collider.gameObject;
                    return;
                }
            }
        }
        // Reached when there are no hits at all or none on those two layers.
        SideCollidedObject = null;
    }
    public virtual void wingFlapTweenLeft(float duration)
    {
        // The left wing swings to -WingSpan over half the duration, then back to WingSpan; with a
        // duration of 0.4 each half takes 0.2 seconds, and the right wing runs the mirrored
        // sequence.
        WingLeft.transform.DOLocalRotate(WingSpan * -1, duration / 2).OnComplete(
            () => WingLeft.transform.DOLocalRotate(WingSpan, duration / 2));
    }
    public virtual void wingFlapTweenRight(float duration)
    {
        WingRight.transform.DOLocalRotate(WingSpan, duration / 2).OnComplete(
            () => WingRight.transform.DOLocalRotate(WingSpan * -1, duration / 2));
    }
    #endregion
}
