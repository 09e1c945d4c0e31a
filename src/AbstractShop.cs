/*
 * Shared base for store backends. It holds the registered SKU lists and starts setup two frames
 * after Awake. It counts pending purchases as waiting locks and turns store results into C#
 * events. Subclasses implement doStartSetup, PurchaseProduct and CanMakePayments, and report back
 * through the protected fire methods. fireShopReady is what marks the shop as set up and stores
 * its products.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public abstract class AbstractShop : MonoBehaviour
{
    public delegate void ItemsLoaded(Product[] items);

    public delegate void ProductDelegate(string sku);

    public delegate void ShopAvailablability(bool available);

    public event ItemsLoaded shopReady;

    public event ShopAvailablability shopAvailablEvent;

    public event ProductDelegate purchaseFailed;

    public event ProductDelegate productConsumed;

    public event Action<string, bool> productPurchased;

    public event ProductDelegate productRevoked;

    public event Action<string> restoreFailed;

    protected List<string> consumableSkus = new List<string>();

    protected List<string> skus = new List<string>();

    /// <summary>
    /// One entry per pending operation; only the count matters, and Waiting reads it.
    /// </summary>
    protected List<bool> waitingLocks = new List<bool>();


  
    protected bool isConsumable(string sku)
    {
        return this.consumableSkus.Contains(sku);
    }

    public Product[] LoadedProducts { get; private set; }

    public bool IsSetUp { get ;  protected set; }

    public bool IsShopAvailable { get; protected set; }

    /// <summary>
    /// Appends without removing duplicates. This must happen before the deferred setup runs,
    /// because subclasses read these lists there.
    /// </summary>
    public void AddRequiredSKUs(IEnumerable<string> allSKUs, IEnumerable<string> consumableSKUs)
    {
        this.skus.AddRange(allSKUs);
        this.consumableSkus.AddRange(consumableSKUs);
    }


    private void Awake()
    {
        this.IsSetUp = false;
        this.IsShopAvailable = true;
        // Setup waits for this coroutine so that code creating this component and then registering
        // SKUs in the same frame gets its SKUs in first. MrRollerShopBackend does exactly that.
        StartCoroutine(this.deferedStartShop());
    }

    private IEnumerator deferedStartShop()
    {
        yield return 0;
        yield return 0;
        this.StartSetup();
    }

    private void StartSetup()
    {
        // Keeps setup from running again once fireShopReady has set IsSetUp.
        if (!this.IsSetUp)
        {
            this.doStartSetup();
        }
    }

    public Product ProductWithSKU(string sku)
    {
        // Needs fireShopReady to have run, because FirstOrDefault throws ArgumentNullException
        // while LoadedProducts is null. Returns null when no product has that identifier.
        return this.LoadedProducts.FirstOrDefault(p => p.ProductIdentifier.Equals(sku));
    }


    protected abstract void doStartSetup();

    public abstract bool CanMakePayments();

    public abstract void PurchaseProduct(string sku);

    public virtual void RestoreBuys()
    {
       
    }

    public virtual bool CanManuallyRestoreBuys()
    {
        return false;
    }

    public bool Waiting
    {
        get { return this.waitingLocks.Count != 0; }
    }

    protected void addWaitingLock()
    {
        this.waitingLocks.Add(true);
    }

    protected void removeWaitingLock()
    {
        // Removes a single entry. With none left it does nothing, so Waiting stays false.
        this.waitingLocks.Remove(true);
    }

    protected void fireProductConsumed(string sku)
    {
        if (this.productConsumed != null)
        {
            this.productConsumed(sku);
        }
    }

    protected void firePurchaseFailed(string sku)
    {
        if (this.purchaseFailed != null)
        {
            this.purchaseFailed(sku);
        }
    }

    protected void fireShopReady(Product[] items)
    {
        // State is set before the event is raised, so handlers already see IsSetUp and
        // LoadedProducts.
        this.IsSetUp = true;
        this.LoadedProducts = items;
        if (this.shopReady != null)
        {
            this.shopReady(items);
        }
    }

    protected void fireShopNotAvailable()
    {
        // Availability only changes from true to false here, so the event always carries false.
        this.IsShopAvailable = false;

        if (this.shopAvailablEvent != null)
        {
            this.shopAvailablEvent(this.IsShopAvailable);
        }
    }

    protected void fireProductPurchased(string sku, bool restore = false)
    {
        if (this.productPurchased != null)
        {
            this.productPurchased(sku, restore);
        }
    }

    protected void fireProductRevoked(string sku)
    {
        if (this.productRevoked != null)
        {
            this.productRevoked(sku);
        }
    }

    protected void fireRestoreFailed(string s)
    {
        if (this.restoreFailed != null)
        {
            this.restoreFailed(s);
        }
    }
}
