/*
 * Base for tweened sprites. Start resets the SpriteRenderer to the starting scale and color set in
 * the inspector. Update then invokes, every frame, whatever handlers subclasses have attached to
 * action.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class GameSprite : MonoBehaviour {


    protected SpriteRenderer sprite;

    public Color startSpriteColor;
    public Vector3 startScale;

    protected delegate void Teach();
    /// <summary>
    /// Handlers stay attached until they are removed, so a handler that detaches itself runs only
    /// once.
    /// </summary>
    protected event Teach action;

    // Use this for initialization
    protected virtual void Start () {
        sprite = GetComponent<SpriteRenderer>();

        sprite.transform.localScale = startScale;
        sprite.color = startSpriteColor;
    }

    // Update is called once per frame
    protected virtual void Update () {
        if (action != null)
        {
            action();
        }
    }

    protected virtual void fade(float seconds, float limit)
    {
        sprite.DOFade(limit, seconds);
    }

    protected virtual void expand(Vector3 scale, float seconds)
    {
        transform.DOScale(scale, seconds);
    }

}
