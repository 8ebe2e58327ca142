/*
 * Runs three custom raycasts every frame and, when the downward cast reports hits, lowers the
 * friction of any BranchPhysics object it touched by an amount scaled by the bird's mass and frame
 * time. The casts are initialized in Start, cast in Update and drawn in OnDrawGizmos. While the
 * component is enabled, the downward cast's RayHit event drives LoosenBranch. The two
 * TriggerPlayerDeath events stop the rigidbody, reset its rotation and deactivate the object.
 */
using System.Linq;
using UnityEngine;

public class Bird : MonoBehaviour
{
    [Header("Raycast information")]
    [SerializeField]
    public CustomPhysicsCast.CustomPhysicsRaycast2D DownwardCast;
    [SerializeField]
    public CustomPhysicsCast.CustomPhysicsRaycast2D RelativeDownwardCast;
    [SerializeField]
    public CustomPhysicsCast.CustomPhysicsRaycast2D RelativeUpwardCast;

    protected Rigidbody2D rb;

    [Header("Branch friction reduce info")]
    public float branchFrictionReductionMassMultiplier = 5f;

    private void OnEnable()
    {

        DownwardCast.RayHit += LoosenBranch;
        TriggerPlayerDeath.onDeath += disableSelf;
        TriggerPlayerDeath.onDeathSecond += disableSelf;
    }

    private void OnDisable()
    {

        DownwardCast.RayHit -= LoosenBranch;
        TriggerPlayerDeath.onDeath -= disableSelf;
        TriggerPlayerDeath.onDeathSecond -= disableSelf;
    }

    private void OnDestroy()
    {

        // Removing handlers that OnDisable already removed has no effect for C# events, so running
        // both methods is harmless.
        DownwardCast.RayHit -= LoosenBranch;
        TriggerPlayerDeath.onDeath -= disableSelf;
        TriggerPlayerDeath.onDeathSecond -= disableSelf;
    }

    void Start()
    {
        // rb is set only here, so LoosenBranch and disableSelf depend on Start having run before
        // they fire.
        rb = this.GetComponent<Rigidbody2D>();
        DownwardCast.Initialize();
        RelativeDownwardCast.Initialize();
        RelativeUpwardCast.Initialize();
    }


    // Update is called once per frame
    void Update()
    {
        DownwardCast.Cast();
        RelativeDownwardCast.Cast();
        RelativeUpwardCast.Cast();
    }

    protected void OnDrawGizmos()
    {
        DownwardCast.DrawDebug();
        RelativeDownwardCast.DrawDebug();
        RelativeUpwardCast.DrawDebug();
    }

    public virtual void LoosenBranch(object sender, CustomPhysicsCast.BaseCustomPhysicsCastArgs e)
    {
        if (e.raycastHits2D.Length > 0)
        {
            // Drops hits whose collider belongs to the bird's own GameObject, so only other
            // objects are considered.
            var collidedObjs = e.raycastHits2D.Where(ray => !ray.collider.gameObject.GetInstanceID().Equals(this.gameObject.GetInstanceID()));
            foreach (var ray in collidedObjs)
            {
                BranchPhysics branchPhysics = ray.collider.gameObject.GetComponent<BranchPhysics>();
                if (branchPhysics != null)
                {
                    branchPhysics.birdReference = this;
                    if (branchPhysics.birdReference == this)
                    {
                        // Multiplying by deltaTime makes the loss per second of contact equal to
                        // mass times the multiplier, whatever the frame rate.
                        branchPhysics.reduceFriction(rb.mass * branchFrictionReductionMassMultiplier * Time.deltaTime);
                    }
                }
            }
        }
    }

    protected virtual void disableSelf()
    {
        //reset rigidbody stuff
        rb.velocity = new Vector2(0, 0);
        rb.angularVelocity = 0;
        this.transform.rotation = Quaternion.Euler(0, 0, 0);
        // Deactivating the object triggers OnDisable, which unsubscribes from the death events and
        // the downward cast.
        this.gameObject.SetActive(false);
    }

}
