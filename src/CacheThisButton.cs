/*
 * Passes this object's Button to the scene's SelectedButtonCache; if either one is missing,
 * nothing happens.
 */
using UnityEngine;
using UnityEngine.UI;

public class CacheThisButton : MonoBehaviour {

	public void CacheMe() {
		Button b = GetComponent<Button>();
		if (b != null) {
			SelectedButtonCache c = FindObjectOfType<SelectedButtonCache>();
			if (c != null) {
				c.CacheButton(b);
			}
		}
	}
}
