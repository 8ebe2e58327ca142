/*
 * Repeatedly picks a random prefab and cone angle, waits waitTimeToSpawn, and then rolls that
 * prefab's spawn chance. dropStuffFlag lets Update start a new drop only after the previous one
 * has finished its wait. Disabling or destroying the object resets the flag and deactivates the
 * object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShootGenerator : PhysicsObjectGenerator
{
    public GameObject[] stuff;
    public float[] coneAngles;
    public float waitTimeToSpawn;

    PhysicsObject[] physicsStuff;
    bool dropStuffFlag = true;

    public override void Start()
    {
        base.Start();
        // physicsStuff runs parallel to stuff, so randomSelect uses one index for both arrays.
        physicsStuff = new PhysicsObject[stuff.Length];
        for (int i = 0; i < stuff.Length; i++)
        {
            physicsStuff[i] = stuff[i].GetComponent<PhysicsObject>();
        }
    }

    private void OnDisable()
    {
        disable();
    }

    private void OnDestroy()
    {
        disable();
    }

    private void Update()
    {
        if (dropStuffFlag)
        {
            randomSelect();
            StartCoroutine(drop());
        }
    }

    IEnumerator drop()
    {
        dropStuffFlag = false;
        yield return new WaitForSeconds(waitTimeToSpawn);
        calculateSpawnChanceAndSpawn();
        dropStuffFlag = true;
    }

    void randomSelect()
    {
        // stuff and coneAngles each need at least one element; an empty array makes the lookup go
        // out of range.
        int randomRange = UnityEngine.Random.Range(0, stuff.Length);
        objectToSpawn = stuff[randomRange];
        objectToSpawnPhysics = physicsStuff[randomRange];
        randomRange = UnityEngine.Random.Range(0, coneAngles.Length);
        angle = coneAngles[randomRange];
    }

    public void disable()
    {
        StopCoroutine(drop());
        dropStuffFlag = true;
        gameObject.SetActive(false);
    }
}
