/*
 * Screen that offers the pro upgrade. It lists the localized benefits, shows the price once
 * ProController provides one, and can delay the close button. The string "loading" means no price
 * is known yet and disables the buy button; the button text is refreshed on show and whenever the
 * shop reports ready.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProUpgradeOverlay : AbstractGUIScreen {

	[SerializeField]
	private Text benefitsText;
	[SerializeField]
	private Text upgradeButtonText;
	[SerializeField]
	private Text priceText;

	public Button closeButton;
	public Button upgradeButton;

    public float closeButtonDelay;
    private Vector3 initalCloseButtonSize;

    void Start(){
		hide (true);
		setBenefits ();

        // beforeShow scales the close button back to this size, so Start must run before the first
        // show.
        initalCloseButtonSize = closeButton.transform.localScale;
    }

	void OnEnable(){
		ProController con = ProController.Instance;
		if(con != null){
			con.OnShopReady += HandleOnShopReady;
		}
	}

	void OnDisable(){
		ProController con = ProController.Instance;
		if (con != null) {
			con.OnShopReady -= HandleOnShopReady;
		}
	}

	void HandleOnShopReady ()
	{
		setUpgradeButtonText ();
	}

    protected override void beforeShow()
    {
        base.beforeShow();

        setUpgradeButtonText();
        if(closeButtonDelay > 0)
        {
            closeButton.transform.localScale = Vector3.zero;
            // The 0.5 s grow is delayed so that it ends at closeButtonDelay; with a delay of 2,
            // the button starts growing at 1.5 s and is full size at 2 s.
            Go.to(closeButton.transform, 0.5f, new GoTweenConfig().setDelay((closeButtonDelay - 0.5f)).scale(initalCloseButtonSize).setEaseType(GoEaseType.ExpoInOut));
        }
        
    }

    void setUpgradeButtonText(){
		ProController con = ProController.Instance;
		string price = "loading";
		if (con) {
			price = ProController.Instance.getPriceForPro ();
		} 

		// Both a missing controller and an unready shop yield the literal "loading", so this one
		// check covers both cases.
		bool isLoadingPrice = price.Equals ("loading");
		if (isLoadingPrice) {
			upgradeButton.enabled = false;
            Debug.Log("Disable");
        } else {
			upgradeButton.enabled = true;
            Debug.Log("Enable");
        }

		if (!isLoadingPrice) {
			upgradeButtonText.text = Loca.Get ("pro/upgrade_now");
			priceText.text = price;
		} else {
			upgradeButtonText.text = Loca.Get ("loading");
			priceText.text = string.Empty;
		}
	}

	public void HandleUpgradeButton(){
		ProController.Instance.tryBuyPro ();
		// The button stays disabled until reactivateUpgradeButton is called.
		deactivateUpgradeButton ();
	}

	void deactivateUpgradeButton(){
		upgradeButtonText.text = Loca.Get ("loading") + "...";
		priceText.text = string.Empty;
		upgradeButton.enabled = false;
	}

	public void reactivateUpgradeButton(){
		setUpgradeButtonText ();
		// This enables the button even while the price is still loading, overriding what
		// setUpgradeButtonText just decided.
		upgradeButton.enabled = true;
	}

	public void HandleCloseButton(){
		hide (false);
		// The game is continued only when a GameController exists in the scene.
		GameController cont = FindObjectOfType<GameController> ();
		if (cont != null) {
			GameController.Instance.continueGame ();
		}
	}

	void setBenefits(){
		benefitsText.text = string.Empty;
		string[] benefits = new string[]{ Loca.Get ("pro/benefits_1"), Loca.Get ("pro/benefits_2") };
		for (int i = 0; i < benefits.Length; i++) {
			benefitsText.text += "- " + benefits[i];
			if(i < benefits.Length - 1){
				benefitsText.text += "\n";
			}
		}
	}
	


}
