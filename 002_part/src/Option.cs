/*
 * Bird option card in the shop scroll. Each frame it compares its horizontal distance from the
 * IAPUI canvas centre with half its width plus widthOffset. Inside that range the card scales to
 * 1.2 and its button becomes clickable; outside it scales back and the button is disabled.
 * Touching an expanded card subscribes to the purchaser's events and requests this bird. A
 * successful purchase unlocks the card, and both outcomes unsubscribe.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Option : UIElement
{
    public GameObject target;
    public GameObject locked;
    public GameObject eggPrice;

    public float widthOffset;
    public GameObject birdImage;

    GameObject uiCanvas;
    Button button;

    int birdIndex;
    bool isExpanded;

    // Start is called before the first frame update
    protected override void Start()
    {
        base.Start();
        button = GetComponent<Button>();
        uiCanvas = GameObject.Find("IAPUI");
        //view
        updateName();
        updateLocked();
        updateBirdImage();
        isExpanded = false;
        button.interactable = false;
    }

    private void Update()
    {
        if (!isExpanded)
        {

            // The isExpanded checks stop the tweens from restarting every frame. For example, with
            // width 200 and widthOffset 20, the card expands when the centres are less than 120
            // apart and contracts when they are more than 120 apart.
            if (Mathf.Abs(uiCanvas.transform.position.x - rectTransform.position.x) < rectTransform.rect.width / 2 + widthOffset)
            {
                expand();
            }
        }
        if (isExpanded)
        {
            if (Mathf.Abs(uiCanvas.transform.position.x - rectTransform.position.x) > rectTransform.rect.width / 2 + widthOffset)
            {
                contract();
            }
        }
    }

    public void touch()
    {
        if (isExpanded)
        {
            // The handlers are attached just before the request, and endBuy removes both after
            // success or failure.
            IAP.Purchaser.onNonConsumableSuccess += buy;
            IAP.Purchaser.onPurchaseFailure += endBuy;
            IAP.Purchaser.buyBird(birdIndex);
        }
    }

    /// <summary>
    /// This uses only eggPrice, which is not set in Start, so it works whether it is called before
    /// or after this card's Start.
    /// </summary>
    public void updateBirdIndex(int idx)
    {
        birdIndex = idx;
        BuyEgg buyEgg = eggPrice.GetComponent<BuyEgg>();
        buyEgg.birdIndex = idx;
    }

    public void updateName()
    {
    }

    public void updateLocked()
    {
    }

    public void updateSelected(bool activate)
    {
        target.SetActive(activate);
    }

    public void updateBirdImage()
    {
    }

    public void expand()
    {
        rectTransform.DOScale(1.2f, 0.3f);
        isExpanded = true;
        button.interactable = true;
    }

    public void contract()
    {
        rectTransform.DOScale(1.0f, 0.3f);
        isExpanded = false;
        button.interactable = false;
    }

    public void buy()
    {
        locked.GetComponent<Lock>().buy();
        eggPrice.GetComponent<BuyEgg>().buy();
        DataController.instance.SavePlayerPrefs();
        // Keeps the colour's RGB but sets alpha to 0.9 after a purchase.
        button.image.color = new Color(button.image.color.r, button.image.color.g, button.image.color.b, 0.9f);
        endBuy();
    }

    public void endBuy()
    {
        IAP.Purchaser.onNonConsumableSuccess -= buy;
        IAP.Purchaser.onPurchaseFailure -= endBuy;
    }
}
