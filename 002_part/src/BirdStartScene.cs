/*
 * On the start-game event, gives the bird gravity, a downward impulse tilted left by a random
 * amount of up to 0.5, and a spin, then disables itself so this happens once.
 */
using UnityEngine;

public class BirdStartScene : MonoBehaviour
{
    Rigidbody2D rb;
    public float torqueStrength = 100;
    public float forceStrength = 50;
    // Use this for initialization
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    void OnEnable()
    {
        StartGameEvent.onStartGame += spinBird;
    }
    void OnDisable()
    {
        StartGameEvent.onStartGame -= spinBird;
    }
    void OnDestroy()
    {
        StartGameEvent.onStartGame -= spinBird;
    }

    void spinBird()
    {
        rb.gravityScale = 2;
        rb.AddRelativeForce((Vector2.down + Vector2.left * Random.Range(0f, 0.5f)) * forceStrength, ForceMode2D.Impulse);
        rb.AddTorque(torqueStrength, ForceMode2D.Impulse);
        // Disabling triggers OnDisable, which unsubscribes spinBird.
        enabled = false;
    }
}
