/*
 * A branch that the bird stands on. Bird.LoosenBranch takes friction away by the bird's weight
 * every frame it stands here; with none left the branch falls, as a dropped bush does.
 */
using UnityEngine;

public class BranchPhysics : MonoBehaviour
{
    public Bird birdReference;
    public float friction = 1f;

    public void reduceFriction(float amount)
    {
        friction -= amount;
        if (friction <= 0 && GetComponent<Rigidbody2D>() == null)
        {
            this.gameObject.AddComponent<Rigidbody2D>();
            GetComponent<Rigidbody2D>().gravityScale = 1f;
        }
    }
}
