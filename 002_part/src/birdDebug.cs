/*
 * Logs the bird's Rigidbody2D velocity whenever a 2D collision begins, using the body cached in
 * Start.
 */
using UnityEngine;

public class birdDebug : MonoBehaviour
{
    private Rigidbody2D rb;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnCollisionEnter2D() {
        Debug.Log("bird velocity: " + rb.velocity);
    }
}
