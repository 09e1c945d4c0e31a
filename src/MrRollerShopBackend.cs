/*
 * Persistent singleton between the game and the store. Awake gets the shop from ShopFactory,
 * subscribes to its events and registers the entitlement SKUs. It then forwards readiness,
 * unavailability and failures as its own events. A purchased entitlement is recorded in the
 * encrypted save as a SHA-1 hash of the SKU plus a fixed suffix. isEntitlementUnlocked checks by
 * recomputing that hash, and revocation deletes the record.
 */
using System;
using System.Linq;
using UnityEngine;
using SYMETRO.Ads;

public class MrRollerShopBackend : MonoBehaviour
{
    public const string proUpgrade = "com.syrolin.keepitrolling.inapp.pro";

    /// <summary>
    /// Only SKUs listed here become entitlements when purchased. The list is also the full set of
    /// SKUs handed to the shop.
    /// </summary>
    private static readonly string[] entitlementSkus = new[]
    {
        "com.syrolin.keepitrolling.inapp.pro"
    };

    public event Action<string> OnEntitlementUnlocked;

    public event Action<Product[]> OnShopReady;

    private AbstractShop ShopInstance;

    public event Action shopNotAvailable;

    public event Action purchaseFailed;

    public bool shopAvailability = true;

    private static MrRollerShopBackend _instance;

    /// <summary>
    /// Finds an existing backend, or creates one on a new GameObject if there is none.
    /// </summary>
    public static MrRollerShopBackend Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<MrRollerShopBackend>();
                if (_instance == null)
                {
                    _instance = new GameObject("SHOP BACKEND").AddComponent<MrRollerShopBackend>();
                }
            }
            return _instance;
        }
    }

    private void Awake()
    {
        // In the first backend's Awake, Instance finds this same object. A later copy sees a
        // different Instance and destroys its own GameObject.
        if (Instance != null && this != Instance)
        {
            Destroy(this.gameObject);
            return;
        }

        DontDestroyOnLoad(this.gameObject);

        // Registers no consumable SKUs.
        var additonalIds = new string[0];
        ShopInstance = ShopFactory.createInstance();
        if (ShopInstance == null)
        {
            return;
        }
        ShopInstance.shopAvailablEvent += this.HandleShopInstanceshopAvailablEvent;
        ShopInstance.shopReady += this.HandleShopInstanceshopReady;
        ShopInstance.productPurchased += this.HandleShopInstanceproductPurchased;
        ShopInstance.purchaseFailed += this.HandleShopInstancepurchaseFailed;
        ShopInstance.productRevoked += this.HandleShopInstanceproductRevoked;
        ShopInstance.restoreFailed += this.HandleShopInstancerestoreFailed;
        ShopInstance.AddRequiredSKUs(entitlementSkus, additonalIds);
    }

    void HandleShopInstanceshopAvailablEvent(bool available)
    {
        // Only unavailability is forwarded, and nothing here sets shopAvailability back to true.
        if (available)
            return;
        this.shopAvailability = false;
        if (this.shopNotAvailable != null)
        {
            this.shopNotAvailable();
        }
    }

    void HandleShopInstanceshopReady(Product[] items)
    {
        if (OnShopReady != null)
        {
            OnShopReady(items);
        }
    }

    public bool isShopAlreadyReady()
    {
        return ShopInstance.IsSetUp;
    }

    /// <summary>
    /// Restore failures use the same parameterless purchaseFailed event as purchase failures.
    /// </summary>
    private void HandleShopInstancerestoreFailed(string obj)
    {
        if (purchaseFailed != null)
        {
            purchaseFailed();
        }
    }

    private void HandleShopInstanceproductRevoked(string sku)
    {
        this.lockEntitlement(sku);
    }

    private void HandleShopInstanceproductPurchased(string sku, bool restore)
    {
        // A repeated or restored purchase of an owned entitlement does nothing. The restore flag
        // is not used.
        if (this.isEntitlementUnlocked(sku))
        {
            return;
        }
        if (entitlementSkus.Contains(sku))
        {
            this.unlockEntitlement(sku);
        }
    }

    private void HandleShopInstancepurchaseFailed(string reason)
    {
        if (purchaseFailed != null)
        {
            purchaseFailed();
        }
    }

    private void unlockEntitlement(string sku)
    {
        Debug.Log("unlock");
        if (this.isEntitlementUnlocked(sku))
        {
            return;
        }

        // Stores a hash of the SKU plus a fixed suffix under the SKU key. isEntitlementUnlocked
        // recomputes the same value to compare.
        SYMETRO.SaveX.SaveFactory.CryptedSaveFile.SetString(sku, SYMETRO.SaveX.CryptoDecorator.Sha1Hash(sku + "cryptii"));
        SYMETRO.SaveX.SaveFactory.CryptedSaveFile.SetString(SYMETRO.SaveX.CryptoDecorator.Sha1Hash(sku), "don't");

        if (OnEntitlementUnlocked != null)
            OnEntitlementUnlocked(sku);
    }

    private void lockEntitlement(string sku)
    {
        if (!this.isEntitlementUnlocked(sku))
        {
            return;
        }

        // Only the SKU key is deleted; the second key written on unlock stays.
        SYMETRO.SaveX.SaveFactory.CryptedSaveFile.DeleteKey(sku);
        SYMETRO.SaveX.SaveFactory.CryptedSaveFile.Save();

        // Raises the same event as unlocking, with the SKU.
        if (OnEntitlementUnlocked != null)
            OnEntitlementUnlocked(sku);
    }


    public bool isEntitlementUnlocked(string sku)
    {
        // A missing key yields the default string NULL, which is then compared against the
        // recomputed hash like any stored value.
        string fromStore = SYMETRO.SaveX.SaveFactory.CryptedSaveFile.GetString(sku, "NULL");
        return fromStore.Equals(SYMETRO.SaveX.CryptoDecorator.Sha1Hash(sku + "cryptii"));
    }

    public void buyEntitlement(string sku)
    {
        // The result arrives later, through productPurchased or purchaseFailed from the shop.
        ShopInstance.PurchaseProduct(sku);
    }



    public void restoreBuys()
    {
        ShopInstance.RestoreBuys();
    }

    public Product[] loadedProducts()
    {
        return ShopInstance.LoadedProducts;
    }
}
