/*
 * Egg price element for one bird; buying calls the inherited toggleActive with false.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyEgg : UIElement
{
    public int birdIndex;

    protected override void Start()
    {
        base.Start();
        updatePrice();
    }

    public void buy()
    {
        toggleActive(false);
    }

    public void updatePrice()
    {
    }
}
