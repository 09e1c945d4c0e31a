using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Restores a UI selection for keyboard and gamepad whenever the EventSystem has nothing selected,
/// so axis input always has something to move from.
/// </summary>
public class DefaultSelectedObject : MonoBehaviour {

	/// <summary>
	/// Bool for SelectOnStart
	/// THIS IS ONLY WORKING ON THE PAUSE MENU, PROBABLY A PROBLEM WITH EARLY SELECT
	/// </summary>
	[SerializeField] private bool SelectOnStart;

	/// <summary>
	/// Default button object
	/// </summary>
	[SerializeField] private Button defaultObject;

	/// <summary>
	/// Secondary button object
	/// </summary>
	[SerializeField] private Button secondaryObject;

	/// <summary>
	/// Move vector for selecting
	/// </summary>
	Vector2 moveVector = Vector2.zero;

	/// <summary>
	/// Evenstsystem
	/// </summary>
	EventSystem system;

	/// <summary>
	/// Rewired player
	/// </summary>
	private Rewired.Player player;

	/// <summary>
	/// Button Cash
	/// </summary>
	private SelectedButtonCache selectedButtonCache;

	void Start () {
		// The EventSystem is cached here, so SelectDefaultObject must not be called before Start
		// has run.
		system = EventSystem.current;
		selectedButtonCache = FindObjectOfType<SelectedButtonCache>();

		if (SelectOnStart)
			StartCoroutine(delayedSelect());
	}

	//selects the default object one frame after start
	IEnumerator delayedSelect()
	{
		// Waiting one frame lets other Start methods show or hide their screens before the visible
		// one is searched for.
		yield return null;

		SelectDefaultObject();
		
	}

	/// <summary>
	/// Selects the default option of the visible screen
	/// </summary>
	public void SelectDefaultObject()
	{
		//first we check if nothing is selected
		if (system.currentSelectedGameObject == null) {

			// The first visible screen with a SelectOnOpen wins. FindObjectsOfType gives no fixed
			// order, so with two visible screens the pick is arbitrary.
			AbstractGUIScreen[] foundGUIs = FindObjectsOfType<AbstractGUIScreen>();

			if (foundGUIs != null) {

				//we iterate trough the list
				foreach (AbstractGUIScreen foundGUI in foundGUIs) {

					//we check if the gui visisble and if we have an object to select
					if (foundGUI.visible () && foundGUI.SelectOnOpen != null) {

						//if yes we can select
						foundGUI.SelectOnOpen.Select ();

						//and then stop the search
						break;
					}
				}
			}


		}
	}

	void Update () {

		//we get the player to check for inputs
		player = Rewired.ReInput.players.GetPlayer(0);

		//and take it's axis inputs for our movement vector
		moveVector.x = player.GetAxis("UIHorizontal");
		// Only a tilt beyond 0.2 on either axis counts, so small stick drift near centre does not
		// trigger a reselect.
		moveVector.y = player.GetAxis("UIVertical");

		//first check is to see if the player wants to move with a deadzone
		if (moveVector.x > 0.2f || moveVector.x < -0.2f || moveVector.y > 0.2f || moveVector.y < -0.2f) {

			//We check if non of the GUI elements has been selected
			if (system.currentSelectedGameObject == null) {

				//if yes we can re-select the menu object
				SelectDefaultObject ();

			}
		}
	}
}
