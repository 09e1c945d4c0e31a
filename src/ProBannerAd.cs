/*
 * Banner screen advertising the pro upgrade. It hides itself at Start. A click pauses the game and
 * opens the pro popup, but only when a ProController exists.
 */
using SYMETRO;
using SYMETRO.Ads;
using UnityEngine;

public class ProBannerAd : AbstractGUIScreen
{
    private void Start()
    {
        this.hide(true);
    }

    protected override void beforeShow()
    {
        base.beforeShow();
    }

    public void HandleClick()
    {
        var controller = ProController.Instance;
        if (controller != null)
        {
            GameController.Instance.pauseGame();
            controller.showProPopup();
        }
    }
}
