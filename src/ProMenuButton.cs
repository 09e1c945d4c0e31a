using UnityEngine;

/// <summary>
/// Hide this GameObject if Pro benefits are unlocked.
/// </summary>
public class ProMenuButton : MonoBehaviour
{

    #region Fields

    private ProController proController;

    #endregion

    #region Unity's lifecycle

    /// <summary>Find proController to listen for Pro<br />
    /// Hide the button if Pro is in use</summary>
    private void Start()
    {
        // ProController.Instance is used without a null check here, so Start needs the Pro
        // controller to exist before any menu button starts.
        proController = ProController.Instance;

        if (proController.isPro())
        {
            //Hide this button because the user has Pro and nothing have to be unlocked
            ProActivated();
        }
        else
        {
            //The user can buy Pro and we want to hide the button after
            proController.OnBenefitsActivated += ProActivated;
        }
    }
    
    /// <summary>Stop listening for Pro benefits</summary>
    private void OnDestroy()
    {
        // Guards the case where Start never ran, since the object may be destroyed before its
        // first frame.
        if (proController != null)
        {
            proController.OnBenefitsActivated -= ProActivated;
        }

    }

    #endregion
    

    /// <summary>Must by used by InputEvent Handler to open the Pro popup</summary>
    public void HandleClick()
    {
        if (proController != null)
        {
            proController.showProPopup(0f);
        }
    }


    private void ProActivated()
    {
        // The whole GameObject goes, and OnDestroy then removes the handler so the controller
        // keeps no reference to it.
        Destroy(gameObject);
    }
}
