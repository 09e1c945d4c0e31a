/*
 * Help screen: the continue button hides it and opens whatever screen is set in nextScreen.
 */
using UnityEngine;

public class HelpGUI : AbstractGUIScreen {

	[SerializeField] AbstractGUIScreen nextScreen;
	
	public void HandleContinueButton () {
		hide (false, 0f);
		nextScreen.show (false, 0f);
	}
}
