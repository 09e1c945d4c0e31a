/*
 * Store backend built on Unity IAP. Setup registers consumable and non-consumable SKUs and
 * initializes purchasing. The initialization callbacks either publish the product list or mark the
 * shop unavailable. Purchases and restores arrive in ProcessPurchase, which reports the SKU and
 * releases one waiting lock. Restores go through the Apple extension.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;

public class UnityInAppShop : AbstractShop, IStoreListener
{
    private IStoreController controller;
    private IExtensionProvider extensions;

    private void prepareProducts(ConfigurationBuilder builder)
    {
        foreach (var sku in this.consumableSkus)
        {
            this.addProductToBuilder(builder, sku, ProductType.Consumable);
        }

        // Every registered SKU not in the consumable list is non-consumable. Consumables are added
        // above even if they are absent from skus.
        var nonconsumables = this.skus.Where(s => !this.consumableSkus.Contains(s));
        foreach (var sku in nonconsumables)
        {
            this.addProductToBuilder(builder, sku, ProductType.NonConsumable);
        }
    }

    private void addProductToBuilder(ConfigurationBuilder builder, string identifier, ProductType type)
    {
        builder.AddProduct(identifier, type);
    }

    protected override void doStartSetup()
    {
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        this.prepareProducts(builder);

        // Initialization is asynchronous; the store later calls OnInitialized or
        // OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }

    public override bool CanMakePayments()
    {
        return true;
    }

    public override void PurchaseProduct(string sku)
    {
        // A normal purchase is reported with restore false, which clears any flag left by an
        // earlier restore.
        restoring = false;
        this.addWaitingLock();
        // Needs OnInitialized to have stored the controller first.
        this.controller.InitiatePurchase(sku);
    }

    public override bool CanManuallyRestoreBuys()
    {
        return false;
    }

    private bool restoring = false;

    public override void RestoreBuys()
    {
        extensions.GetExtension<IAppleExtensions>()
        .RestoreTransactions((result) =>
        {
            if (result)
            {
                // From here on, purchases reported by ProcessPurchase carry restore true until the
                // next PurchaseProduct call.
                restoring = true;
                // This does not mean anything was restored,
                // merely that the restoration process succeeded.
            }
            else
            {
                this.fireRestoreFailed(string.Empty);
                // Restoration failed.
            }

        });
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        UnityEngine.Debug.Log("IAP Initialization failed. Reason: " + error);
        this.fireShopNotAvailable();
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        var sku = e.purchasedProduct.definition.id;
        if (this.isConsumable(sku))
        {
            this.fireProductConsumed(sku);
        }
        else
        {
            this.fireProductPurchased(sku, this.restoring);
        }
        // Restored transactions also release a lock; with none held, the remove does nothing.
        this.removeWaitingLock();
        // Complete tells the store that the transaction is finished.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(UnityEngine.Purchasing.Product i, PurchaseFailureReason p)
    {
        UnityEngine.Debug.Log("Purchase failed. Reason: " + p);
        this.firePurchaseFailed(i.definition.id);
        this.removeWaitingLock();
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        this.controller = controller;
        this.extensions = extensions;

        // Converts each store product to a Product with its localized title and price.
        var items = this.controller.products.all
            .Select(p => new Product(p.metadata.localizedTitle, p.definition.id, p.metadata.localizedPriceString))
            .ToArray();

        this.fireShopReady(items);
    }
}
