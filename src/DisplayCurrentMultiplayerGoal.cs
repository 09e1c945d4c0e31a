using UnityEngine;
using UnityEngine.UI;

public class DisplayCurrentMultiplayerGoal : MonoBehaviour
{

	[SerializeField]
	private Text textField;

	void Start ()
	{
		Refresh();
	}

	/// <summary>
	/// Hides this object when there is no saved multiplayer game or its goal is 0. Refresh never
	/// reactivates it.
	/// </summary>
	public void Refresh()
	{
		MultiplayerSavedRoundManager manager = GameObjectSingleton<MultiplayerSavedRoundManager>.Instance;

		//if we have a saved multiplat game, display the current goal
		if (manager.HasACurrentSavedGame) {

			//we only display it when the goal is set
			if (manager.Goal != 0) {
				// The goal fills the {0} slot of the localised text.
				textField.text = string.Format (Loca.Get ("x_wins_needed"), manager.Goal).ToUpper ();
			}

			//disable otherwise
			else {
				gameObject.SetActive (false);
			}

		} 

		//disable if none
		else {
			gameObject.SetActive (false);
		}
	}
}
