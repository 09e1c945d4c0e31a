/*
 * Shows the multiplayer setup screen and hides the main menu when the next game mode is
 * multiplayer, otherwise the reverse.
 */
using UnityEngine;

public class FirstMenuDecider : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		MainMenuGUI menu = FindObjectOfType<MainMenuGUI> ();
		MultiplayerSetupGUI multiplayer =  FindObjectOfType<MultiplayerSetupGUI> ();

		if (GameObjectSingleton<NextGameMode>.Instance.Multiplayer) {
			menu.hide (true);
			multiplayer.show (true);
		} else {
			menu.show (true);
			multiplayer.hide (true);
		}
	}
}
