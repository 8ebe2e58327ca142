/*
 * Checks the IAP scene's bird carousel and its purchase flow. The constructor loads the scene and
 * steps 20 times so each test begins from a settled carousel; dragToOption1 shifts Content left by
 * 360, the same width the first test asserts as layout padding. PaidStore is a Billing.IStore
 * whose Purchase returns true for any product, installed through Billing.Store.current when a test
 * needs a successful payment.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : EngineTest
{
    class PaidStore : Billing.IStore
    {
        public bool Purchase(string productId) { return true; }
    }

    static GameObject option(int i) { return find("IAPUI/IAPScroll/Content/Option" + i); }

    static void dragToOption1()
    {
        // After this 360 shift and 20 steps, Option1 is scaled to 1.2 while Option0 returns to 1
        // and stops being interactable.
        find("Content").transform.position += new Vector3(-360, 0, 0);
        Host.Step(20);
    }

    public ShopTests()
    {
        Host.LoadScene("IAP");
        Host.Step(20);
    }

    [Fact]
    public void theCarouselPadsFromTheCanvasExpandsTheCentredOptionAndMarksTheTouchedOne()
    {
        Assert.Equal(360, get<HorizontalLayoutGroup>("Content").padding.left);
        Assert.Equal(360, get<HorizontalLayoutGroup>("Content").padding.right);
        Assert.True(option(0).transform.Find("Target").gameObject.activeSelf);
        Assert.Equal(1.2f, option(0).transform.localScale.x, 3);
        Assert.True(option(0).GetComponent<Button>().interactable);

        dragToOption1();
        Assert.Equal(1, option(0).transform.localScale.x, 3);
        Assert.False(option(0).GetComponent<Button>().interactable);
        Assert.Equal(1.2f, option(1).transform.localScale.x, 3);
        press("Option1");
        Assert.False(option(0).transform.Find("Target").gameObject.activeSelf);
        Assert.True(option(1).transform.Find("Target").gameObject.activeSelf);
    }

    [Fact]
    public void anUnpaidPurchaseLeavesTheLockAndForgetsTheOption()
    {
        dragToOption1();
        press("Option1");
        Assert.True(option(1).transform.Find("Lock").gameObject.activeSelf);
        // The store is installed only after Option1 was pressed and buyBird is then called
        // directly; the lock must stay on and no Coins key may be saved.
        Billing.Store.current = new PaidStore();
        IAP.Purchaser.buyBird(1);
        Assert.True(option(1).transform.Find("Lock").gameObject.activeSelf);
        Assert.False(PlayerPrefs.HasKey("Coins"));
    }

    [Fact]
    public void aPaidPurchaseUnlocksTheBirdSavesAndDimsTheButton()
    {
        // Installing the store before the press makes the purchase unlock Option1, hide its
        // EggPrice, save Coins and dim the button to alpha 0.9.
        Billing.Store.current = new PaidStore();
        dragToOption1();
        press("Option1");
        Assert.False(option(1).transform.Find("Lock").gameObject.activeSelf);
        Assert.False(option(1).transform.Find("EggPrice").gameObject.activeSelf);
        Assert.True(PlayerPrefs.HasKey("Coins"));
        Assert.Equal(0.9f, option(1).GetComponent<Image>().color.a, 3);
        Assert.Equal(1, option(1).transform.Find("EggPrice").GetComponent<BuyEgg>().birdIndex);
    }
}
