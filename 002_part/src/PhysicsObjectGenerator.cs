/*
 * Spawns objectToSpawn at this transform, turns it by angle around the z axis, and detaches it. If
 * it has a Rigidbody2D, it receives an impulse of forceDirection times impulseForce, and it is
 * added to DataController's fallingObjects list. Subclasses set objectToSpawn,
 * objectToSpawnPhysics and angle before calling.
 */
using System.Collections.Generic;
using UnityEngine;

public class PhysicsObjectGenerator : MonoBehaviour
{
    [HideInInspector]
    public GameObject objectToSpawn;
    public float impulseForce;
    [HideInInspector]
    public float angle;
    public Vector2 forceDirection;

    protected PhysicsObject objectToSpawnPhysics;
    protected List<GameObject> objectLists;

    public virtual void Start()
    {
        objectLists = DataController.instance.inGameData.fallingObjects;
    }

    public virtual void calculateSpawnChanceAndSpawn()
    {
        // Range(0, 100) yields 0 to 99, so spawnChance acts as a percentage. A value of 30 passes
        // on 30 of 100 rolls, 0 never passes, and 100 or more always passes.
        int randomRange = UnityEngine.Random.Range(0, 100);
        if (randomRange < objectToSpawnPhysics.spawnChance)
        {
            spawn();
        }
    }

    public virtual void spawn()
    {
        GameObject newObj = Instantiate(objectToSpawn, transform.position, transform.rotation);
        newObj.transform.RotateAround(newObj.transform.position, Vector3.forward, angle);
        newObj.transform.parent = null;
        Rigidbody2D rb = newObj.GetComponent<Rigidbody2D>();
        if (rb != null)
        {
            rb.AddForce(forceDirection * impulseForce, ForceMode2D.Impulse);
        }
        if (objectLists != null)
        {
            objectLists.Add(newObj);
        }
    }
}
