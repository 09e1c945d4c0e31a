/*
 * Credits screen. The back button or Escape hides it and reopens the main menu, and the link
 * buttons open web pages in the browser.
 */
using UnityEngine;

public class CreditsGUI : AbstractGUIScreen {
	private MainMenuGUI mainMenu;

	// Use this for initialization
	void Start () {
		mainMenu = FindObjectOfType<MainMenuGUI>();
	}
	
	public void HandleBackButton () {
		hide (false, 0f);
		mainMenu.show (false, 0);
	}

	public void HandleCC3 () {
		Application.OpenURL("http://creativecommons.org/licenses/by/3.0/");
	}

	public void HandlePlayOnLoop () {
		Application.OpenURL("http://www.playonloop.com");
	}

	public void HandleSYMETRO () {
		Application.OpenURL("http://www.studio-site.example");
	}

	// Update is called once per frame
	void Update () {
		// visible() requires a scale of exactly one, so Escape has no effect while the screen is
		// hidden or still scaling.
		if (Input.GetKeyUp(KeyCode.Escape) && visible()) {
			HandleBackButton();
		}

	}
}
