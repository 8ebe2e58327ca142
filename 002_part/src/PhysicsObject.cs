/*
 * Holds a spawn chance, limited to 0–100 in the Unity inspector.
 */
using UnityEngine;

public class PhysicsObject : MonoBehaviour
{
    [Range(0f, 100f)]
    public float spawnChance = 100f;
}
