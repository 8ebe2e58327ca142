/*
 * Keyboard bird controller on A and D: holding a key raises that wing by WINGSPEED each frame up
 * to WINGRANGE, and letting go lowers it. When the bird is upright, releasing a key applies upward
 * relative force and torque scaled by how far that wing was raised. When its up vector points
 * below the horizontal, pressing a key applies a fixed torque instead, plus a push along local
 * down if upsideDownFlap is set.
 */
using UnityEngine;

public class ctrlBird : MonoBehaviour
{

    public GameObject wingLeft, wingRight;
    int rotLeft, rotRight;

    Rigidbody2D rbBird;

    
    private int WINGSPEED = 10;
    private int WINGRANGE = 90;
    private int STRENGTH = 200;

    public bool upsideDownFlap;

    // Start is called before the first frame update
    void Start()
    {
        rbBird = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        
        if (Input.GetKey(KeyCode.A))
        {
            raiseWingLeft();
        }
        if (!Input.GetKey(KeyCode.A))
        {
            dropWingLeft();
        }

        if (Input.GetKey(KeyCode.D))
        {
            raiseWingRight();
        }
        if (!Input.GetKey(KeyCode.D))
        {
            dropWingRight();
        }


        // A positive dot means transform.up has some downward component, so the bird is tilted
        // more than 90 degrees from upright; in that case key presses replace the release flaps.
        if (Vector3.Dot(transform.up, Vector3.down) > 0)
        {
            if (Input.GetKeyDown(KeyCode.A))
            {
                upsideDownFlapLeft();
            }
            if (Input.GetKeyDown(KeyCode.D))
            {
                upsideDownFlapRight();
            }
        }
        else
        {
            if (Input.GetKeyUp(KeyCode.A))
            {
                flapLeft();
            }
            if (Input.GetKeyUp(KeyCode.D))
            {
                flapRight();
            }
        }
    }


    void upsideDownFlapLeft()
    {
        rbBird.AddTorque(STRENGTH);
        if (upsideDownFlap)
        {
            // When the bird is inverted, local down points partly upward in world space. With
            // STRENGTH 200 the magnitude is about 66.7.
            rbBird.AddRelativeForce(Vector3.down * STRENGTH/3);
        }
    }

    void upsideDownFlapRight()
    {

        rbBird.AddTorque(-STRENGTH);
        if (upsideDownFlap)
        {
            rbBird.AddRelativeForce(Vector3.down * STRENGTH / 3);
        }
    }

    void flapLeft()
    {
        // For example, rotLeft 60 gives 60/90*200, which is about 133.3.
        float amt = (rotLeft / (float)WINGRANGE)*STRENGTH;

        rbBird.AddRelativeForce(Vector3.up*amt);

        if(Vector3.Dot(transform.up, Vector3.down) > 0)
        {
            rbBird.AddTorque(amt);
        }
        else
        {
            // An upright left flap turns the bird clockwise; flapRight turns it counterclockwise.
            rbBird.AddTorque(-amt);
        }
    }

    void flapRight()
    {
        float amt = (rotRight/(float)WINGRANGE)*STRENGTH;

        rbBird.AddRelativeForce(Vector3.up * amt);

        if(Vector3.Dot(transform.up, Vector3.down) > 0)
        {
            rbBird.AddTorque(-amt);
        }
        else
        {
            rbBird.AddTorque(amt);
        }
        
    }

    void raiseWingLeft()
    {
        if (rotLeft < WINGRANGE)
        {
            // With WINGSPEED 10 and WINGRANGE 90, the wing reaches full range in nine frames.
            wingLeft.transform.Rotate(new Vector3 (0, 0, -WINGSPEED));
            rotLeft += WINGSPEED;
        }
    }

    void raiseWingRight()
    {
        if (rotRight < WINGRANGE)
        {   
            wingRight.transform.Rotate(new Vector3(0, 0, WINGSPEED));
            rotRight += WINGSPEED;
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

    
    
}
