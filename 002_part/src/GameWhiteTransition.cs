/*
 * Drives a full-screen Image used as a fade veil. It starts opaque and clears over one second. It
 * clears again when one of three timed revive events fires, using the event's wait as the tween
 * length, and turns opaque white when the shop is entered.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GameWhiteTransition : MonoBehaviour {
    private Image screen;

    void Awake()
    {
        screen = GetComponent<Image>();
        // Only alpha is forced to 1, so the Inspector colour is kept. Awake runs before OnEnable,
        // so screen is set before any event can reach the handlers.
        screen.color = new Color(screen.color.r, screen.color.g, screen.color.b, 1);
    }

    void Start()
    {
        fadeOut(1);
    }

    private void OnEnable()
    {
        ReviveMenuUIElement.onReviveTimed += fadeOut;
        ReviveUIElement.onReviveTimed += fadeOut;
        ReviveUIAdElement.onReviveAdTimed += fadeOut;
        EnterShop.onEnterShopTimed += fadeIn;
    }

    private void OnDisable()
    {
        ReviveMenuUIElement.onReviveTimed -= fadeOut;
        ReviveUIElement.onReviveTimed -= fadeOut;
        ReviveUIAdElement.onReviveAdTimed -= fadeOut;
        EnterShop.onEnterShopTimed -= fadeIn;
    }

    private void OnDestroy()
    {
        ReviveMenuUIElement.onReviveTimed -= fadeOut;
        ReviveUIElement.onReviveTimed -= fadeOut;
        ReviveUIAdElement.onReviveAdTimed -= fadeOut;
        EnterShop.onEnterShopTimed -= fadeIn;
    }    

    public void fadeOut(float seconds)
    {
        screen.DOColor(new Color(1, 1, 1, 0), seconds);        
    }

    public void fadeIn(float seconds)
    {        
        screen.DOColor(new Color(1, 1, 1, 1), seconds);
    }

    public void darken(float seconds)
    {
        screen.color = new Color(0, 0, 0, 0);
        screen.DOFade(0.4f, seconds);
    }
}
