/*
 * Persistent singleton that applies the pro upgrade. On Awake and after every scene load, it
 * deactivates ads if the backend reports the pro entitlement. It also listens to
 * MrRollerShopBackend for the pro price, unlocks and purchase failures. On an unlock it activates
 * benefits, hides the upgrade overlay, resumes the game and runs each AbstractProUpgradeRewarder
 * found in the scene.
 */
using System;
using Facebook.Unity;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.SceneManagement;
using SYMETRO.Ads;
using SYMETRO.SaveX;

public class ProController : MonoBehaviour
{
    private static ProController _instance = null;
    /// <summary>
    /// Only finds an existing controller and never creates one, so callers check for null.
    /// </summary>
    public static ProController Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<ProController>();
            }
            return _instance;
        }
    }
        
    public event Action OnShopReady;

    public event Action OnBenefitsActivated;

    private const string isProKey = "isPro";

    /// <summary>
    /// Shown until the store reports its products; HandleShopReady replaces it with the localized
    /// price.
    /// </summary>
    private string priceForPro = "loading";

    private void Awake()
    {
        // A duplicate is destroyed before it subscribes, so only one controller receives backend
        // events.
        if (Instance != null && Instance != this)
        {
            Destroy(this.gameObject);
            return;
        }

        DontDestroyOnLoad(this.gameObject);
        this.enforceProOrNoPro();
        // Reading MrRollerShopBackend.Instance creates the backend if none exists yet.
        MrRollerShopBackend.Instance.OnEntitlementUnlocked += this.HandleEntitlementUnlocked;
        MrRollerShopBackend.Instance.OnShopReady += this.HandleShopReady;
        MrRollerShopBackend.Instance.purchaseFailed += this.HandlepPurchaseFailed;
    }

    private void HandlepPurchaseFailed()
    {
        ProUpgradeOverlay proUpgradeOverlay = this.findUpgradeOverlay();
        if (proUpgradeOverlay != null)
        {
            proUpgradeOverlay.reactivateUpgradeButton();
        }
    }

    private void OnEnable()
    {
        SceneManager.sceneLoaded += OnLevelFinishedLoading;
    }

    private void OnDisable()
    {
        SceneManager.sceneLoaded -= OnLevelFinishedLoading;
    }

    /// <summary>
    /// Runs the pro check again after every scene load.
    /// </summary>
    void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode)
    {
        this.enforceProOrNoPro();
    }


    public string getPriceForPro()
    {
        return this.priceForPro;
    }

    public void enforceProOrNoPro()
    {
        // Benefits are only ever activated here, never removed.
        if (isPro())
        {
            this.activateBenefits();
        }
    }

    public bool isPro()
    {
        return MrRollerShopBackend.Instance.isEntitlementUnlocked("com.syrolin.keepitrolling.inapp.pro");
    }

    public void tryBuyPro()
    {
        MrRollerShopBackend.Instance.buyEntitlement("com.syrolin.keepitrolling.inapp.pro");
    }

    private void unlockPro()
    {
        this.activateBenefits();
    }

    private void activateBenefits()
    {
        if (AdController.Instance != null)
        {
            AdController.Instance.DeactivateAds();
        }
        if (this.OnBenefitsActivated != null)
        {
            this.OnBenefitsActivated();
        }
    }

    private void HandleShopReady(Product[] obj)
    {
        foreach (var item in obj)
        {
            // The price stays unchanged when the pro product is missing from the list.
            if (item.ProductIdentifier.Equals("com.syrolin.keepitrolling.inapp.pro"))
            {
                this.priceForPro = item.Price;
            }
        }

        if (this.OnShopReady != null)
        {
            this.OnShopReady();
        }
    }

    private void HandleEntitlementUnlocked(string obj)
    {
        this.unlockPro();
        this.hideProPopup();
        // Rewarders are the active ones in the loaded scenes at the moment of unlock.
        AbstractProUpgradeRewarder[] rewarders = FindObjectsOfType<AbstractProUpgradeRewarder>();
        foreach (var rewarder in rewarders)
        {
            rewarder.doProUpgradeReward();
        }
    }

    /// <summary>
    /// The delay is set on the overlay before it is shown. ProAdPlatform passes 2, and a banner
    /// click passes none.
    /// </summary>
    public void showProPopup(float closeButtonDelay = 0)
    {
        ProUpgradeOverlay proUpgradeOverlay = this.findUpgradeOverlay();
        if (proUpgradeOverlay != null)
        {
            proUpgradeOverlay.closeButtonDelay = closeButtonDelay;
            proUpgradeOverlay.show();
        }
    }

    public void hideProPopup()
    {
        ProUpgradeOverlay proUpgradeOverlay = this.findUpgradeOverlay();
        if (proUpgradeOverlay != null)
        {
            proUpgradeOverlay.hide();
        }
        GameController ctr = FindObjectOfType<GameController>();
        // Checks that a GameController exists before using GameController.Instance to resume play.
        if (ctr != null)
        {
            GameController.Instance.continueGame();
        }
    }

    private ProUpgradeOverlay findUpgradeOverlay()
    {
        return FindObjectOfType<ProUpgradeOverlay>();
    }
}
