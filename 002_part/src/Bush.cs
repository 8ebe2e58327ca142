/*
 * Shakes its parent's scale with a DOTween effect when a collider tagged Player or Droppable
 * enters its trigger. Drop gives the bush a rigidbody so it falls under gravity.
 */
using DG.Tweening;
using UnityEngine;

public class Bush : MonoBehaviour
{
    /// <summary>
    /// Prevents shakes from overlapping: it is set while a tween runs and cleared by that tween's
    /// OnComplete callback.
    /// </summary>
    private bool isShaking;


    // Start is called before the first frame update
    void Start()
    {
        isShaking = false;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag.Equals("Player") || collision.gameObject.tag.Equals("Droppable"))
        {
            Shake();
        }
    }

    /// <summary>
    /// Plays shake effect for bush
    /// </summary>
    public void Shake()
    {
        if (!isShaking)
        {
            isShaking = true;
            transform.parent.DOShakeScale(0.5f, new Vector3(0.5f, 0.25f, 0), 8, 70f, true).OnComplete(() =>
            {
                isShaking = false;
            });
        }

    }

    
    public void Drop()
    {
        this.gameObject.AddComponent<Rigidbody2D>();
        GetComponent<Rigidbody2D>().gravityScale = 1f;
    }
}
