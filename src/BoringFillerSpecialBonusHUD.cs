using System;
using UnityEngine;

/// <summary>
/// Stellt Filler-Texte dar, wenn die Zeit zu lange ist, ohne Score zu sammeln.
/// </summary>
public class BoringFillerSpecialBonusHUD : MonoBehaviour {

	private JumpOnTap jump;
    private SpecialBonusHUD specialBonusHud;

    /// <summary>
    /// Die Zeit, wann der Spieler das letztemal war.
    /// </summary>
    private float jumpStartTime;

    /// <summary>
    /// Minimalzeit, bis überhaupt ein Filler in Betracht kommt.
    /// </summary>
    public float minSecondsUntilFil = 6;

	// Use this for initialization
	void Start () {
		jump = FindObjectOfType<JumpOnTap> ();
        specialBonusHud = FindObjectOfType<SpecialBonusHUD>();
        // Setze den Startwert auf den Startpunkt.
        jumpStartTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		// Only a player who has not jumped gets filler; any jump restarts the timer.
		if (jump.jumpedAmount == 0) {
            // ab in die Botheit, wenn der Spieler schon zu lang nichts getan hat ;)
            if (Time.time - jumpStartTime > minSecondsUntilFil && UnityEngine.Random.Range(0, 2) == 1){
                showFillerText();
                // The timer restarts even in multiplayer, when no text is shown.
                jumpStartTime = Time.time;
            }
		} else {
            // Wenn was passiert ist, lösch den timer und fang von vorne an.
            jumpStartTime = Time.time;
        }
	}

    /// <summary>
    /// Zeigt den Superhochqualifizierten Fillertext an.
    /// </summary>
    private void showFillerText() {
        // Picks one of the keys sb_filler0 to sb_filler2; the upper bound of Random.Range for int
        // is exclusive.
        int index = UnityEngine.Random.Range(0, 3);
        if (!NextGameMode.Instance.Multiplayer) {
            specialBonusHud.showText(Loca.Get("ingameeffects/sb_filler" + index), true);
        }
    }
}
