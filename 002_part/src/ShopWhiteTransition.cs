/*
 * Full-screen veil for the shop: Start makes it opaque and fades it clear over half a second.
 * fadeIn and fadeOut change only alpha, so the colour is kept.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ShopWhiteTransition : MonoBehaviour {
    private Image screen;
    // Start is called before the first frame update
    void Start()
    {
        screen = GetComponent<Image>();
        screen.color = new Color(screen.color.r, screen.color.g, screen.color.b, 1);
        fadeOut(0.5f);
    }
    
    public void fadeOut(float seconds)
    {        
        screen.DOFade(0.0f, seconds);
    }

    public void fadeIn(float seconds)
    {        
        screen.DOFade(1.0f, seconds);
    }
}
