/*
 * Simulates a store in code. One real-time second after setup it publishes one Product per
 * registered SKU, all with the same fixed price string. Each purchase reports its result two
 * real-time seconds later.
 */
using System.Collections;
using UnityEngine;

public class EditorShop : AbstractShop
{
    private static readonly bool CANMAKEPAYMENTS = true;

    /// <summary>
    /// Decides whether a simulated purchase fires productPurchased or purchaseFailed.
    /// </summary>
    public bool success = true;

    private IEnumerator watiAndRemoveWaitingLock(int seconds)
    {
        yield return new WaitForSeconds(seconds);
        removeWaitingLock();
    }

    protected override void doStartSetup()
    {
        StartCoroutine(testFireReady());
    }

    IEnumerator testFireReady()
    {
        yield return new WaitForSecondsRealtime(1);
        var items = new Product[this.skus.Count];
        Debug.Log("Tst Fire readz");
        int i = 0;
        foreach (var sku in this.skus)
        {
            items[i] = new Product(sku, sku, "1.59€");
            i++;
        }

        this.fireShopReady(items);
    }

    public override bool CanMakePayments()
    {
        return CANMAKEPAYMENTS;
    }

    public override void PurchaseProduct(string sku)
    {
        Debug.Log("EditorShop PurchaseProduct");
        this.addWaitingLock();
        this.StartCoroutine(waitAndFirePurchase(sku));
    }

    IEnumerator waitAndFirePurchase(string sku)
    {
        yield return new WaitForSecondsRealtime(2);
        if (success)
            this.fireProductPurchased(sku);
        else
        {
            this.firePurchaseFailed(sku);
        }
    }
}
