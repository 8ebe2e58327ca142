/*
 * Keyboard bird controller that rotates two wing objects while keys are held and turns key presses
 * and releases into forces and torque on the Rigidbody2D. Each Update first steps the wing angles
 * in animateWings, then reads key edges in addLift. When the bird is upright, releasing a key
 * applies a flap scaled by how far that wing was raised; when it is inverted with upsideDownFlap
 * on, pressing a key applies a backflap. Collisions track whether the bird rests on an object
 * named "ground", and FixedUpdate clamps horizontal and angular speed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class birdKeyboard2 : MonoBehaviour
{
    Rigidbody2D rb;

    public GameObject wingLeft, wingRight;
    /// <summary>
    /// Degrees each wing is currently raised, stepped by WINGSPEED between 0 and WINGRANGE. With
    /// the defaults 15 and 90, a wing reaches full range in six frames. If WINGSPEED does not
    /// divide WINGRANGE evenly, the last step goes past WINGRANGE.
    /// </summary>
    int rotLeft, rotRight;

    public int WINGSPEED = 15;
    public int WINGRANGE = 90;
    public int STRENGTH = 150;

    public float maxXSpeed = 20;
    public float maxAngularSpeed = 200;

    KeyCode left = KeyCode.Tab;
    KeyCode right = KeyCode.Backslash;
    /// <summary>
    /// Space counts as pressing both wing keys at once.
    /// </summary>
    KeyCode both = KeyCode.Space;

    private bool isGrounded;

    public bool upsideDownFlap;
    public float upsideDownThresh = 0.5f;

    /// <summary>
    /// Set on every collision enter and cleared on every exit, so after the exit delay it is true
    /// only if another contact began during the wait.
    /// </summary>
    private bool semaphore;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        animateWings();
        addLift();
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        isGrounded = (collision.gameObject.name == "ground");
        semaphore = true;
    }

    /// <summary>
    /// Unity runs collision callbacks that return IEnumerator as coroutines, so isGrounded is
    /// re-evaluated two seconds after the exit.
    /// </summary>
    private IEnumerator OnCollisionExit2D(Collision2D collision)
    {
        semaphore = false;
        yield return new WaitForSeconds(2f);
        isGrounded = (semaphore && collision.gameObject.name == "ground");
    }


    void animateWings()
    {
        if (Input.GetKey(left) || (Input.GetKey(both)))
        {
            raiseWingLeft();
        }
        if (!Input.GetKey(left) && !Input.GetKey(both))
        {
            dropWingLeft();
        }

        if (Input.GetKey(right) || (Input.GetKey(both)))
        {
            raiseWingRight();
        }
        if (!Input.GetKey(right) && !Input.GetKey(both))
        {
            dropWingRight();
        }
    }


    void addLift()
    {
        // The backstroke is chosen only when upsideDownFlap is set and transform.up lies within 60
        // degrees of straight down (dot at least 0.5 with the default threshold); otherwise the
        // upstroke is used.
        if (!upsideDownFlap || Vector3.Dot(transform.up, Vector3.down) < upsideDownThresh)
        {
            upstroke();
        }
        else
        {
            backstroke();
        }
    }

    void upstroke()
    {
        if (Input.GetKeyUp(left) || (Input.GetKeyUp(both)))
        {
            flapLeft();
        }
        if (Input.GetKeyUp(right) || (Input.GetKeyUp(both)))
        {
            flapRight();
        }
    }


    void backstroke()
    {
        if (Input.GetKeyDown(left) || (Input.GetKeyDown(both)))
        {
            backflapLeft();
        }
        if (Input.GetKeyDown(right) || (Input.GetKeyDown(both)))
        {
            backflapRight();
        }
    }

    void backflapLeft()
    {
        rb.AddTorque(STRENGTH);
        if (upsideDownFlap)
        {
            // With STRENGTH 150 this is a force of 100 along the bird's local down.
            rb.AddRelativeForce(Vector3.down * STRENGTH/1.5f);
        }
    }

    void backflapRight()
    {

        rb.AddTorque(-STRENGTH);
        if (upsideDownFlap)
        {
            rb.AddRelativeForce(Vector3.down * STRENGTH / 1.5f);
        }
    }

    void flapLeft()
    {
        // The float cast keeps the ratio from truncating to 0. For example, rotLeft 45 with range
        // 90 and strength 150 gives amt 75.
        float amt = (rotLeft / (float)WINGRANGE)*STRENGTH;

        // When the bird has any downward tilt and is grounded, the flap only spins it with double
        // torque and gives no lift.
        if(Vector3.Dot(transform.up, Vector3.down) > 0 && isGrounded)
        {
            rb.AddTorque(-amt * 2);
        }
        else
        {
            // The force points up and to the right in local space, with clockwise (negative)
            // torque; flapRight mirrors both signs.
            rb.AddRelativeForce(new Vector3(amt, amt, 0));
            rb.AddTorque(-amt / 1.5f);
        }
    }

    void flapRight()
    {
        float amt = (rotRight/(float)WINGRANGE)*STRENGTH;

        if (Vector3.Dot(transform.up, Vector3.down) > 0 && isGrounded)
        {
            rb.AddTorque(amt * 2);
        }
        else
        {
            rb.AddRelativeForce(new Vector3(-amt, amt, 0));
            rb.AddTorque(amt / 1.5f);
        }
    }

   

    void raiseWingLeft()
    {
        if (rotLeft < WINGRANGE)
        {
            wingLeft.transform.Rotate(new Vector3 (0, 0, -WINGSPEED));
            rotLeft += WINGSPEED;
        }

        if(rb.velocity.y < 0)
        {
            // While the bird falls, velocity.y is negative, so this raises angular velocity every
            // frame the key is held. For example, falling at -4 adds 2 each frame.
            rb.angularVelocity -= rb.velocity.y/2;
        }
    }

    void raiseWingRight()
    {
        if (rotRight < WINGRANGE)
        {   
            wingRight.transform.Rotate(new Vector3(0, 0, WINGSPEED));
            rotRight += WINGSPEED;
        }

        if (rb.velocity.y < 0)
        {
            rb.angularVelocity += rb.velocity.y/2;
        }
    }

    void dropWingLeft()
    {
        if (rotLeft > 0)
        {
            wingLeft.transform.Rotate(new Vector3(0, 0, WINGSPEED));
            rotLeft -= WINGSPEED;
        }
    }

    void dropWingRight()
    {
        if (rotRight > 0)
        {
            wingRight.transform.Rotate(new Vector3(0, 0, -WINGSPEED));
            rotRight -= WINGSPEED;
        }
    }

    private void FixedUpdate()
    {
        applyMaxSpeeds();
    }

    void applyMaxSpeeds()
    {
        if (Mathf.Abs(rb.velocity.x) > maxXSpeed)
        {
            // Mathf.Sign keeps the direction while the magnitude is capped; vertical speed is not
            // limited.
            rb.velocity = new Vector2(Mathf.Sign(rb.velocity.x)*maxXSpeed, rb.velocity.y);
        }

        if(Mathf.Abs(rb.angularVelocity) > maxAngularSpeed)
        {
            rb.angularVelocity = Mathf.Sign(rb.angularVelocity)*maxAngularSpeed;
        }
    }
}
