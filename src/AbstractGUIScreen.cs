using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/**
 * This class represents the basic structure of a GUI-Screen in this game. That means, 
 * every scene that opens as an overlay over the game is a subclass of this class.
 * This class provides functions to smoothly slide in and out any screen. The game object
 * that holds this script MUST be placed ONE LEVEL INSIDE the Canvas, otherwise
 * the scaling won't work and the children windows will be visible permanently. For more
 * info, see unity's scaling vs resolution tutorial.
 */

public class AbstractGUIScreen : MonoBehaviour {
	/**
	 * Edit this value to define whether to open on awake or not
	 */
	[SerializeField] bool openOnAwake = false;

	/**
	 * Clears the selection of the event system when the screen closes
	 */
	[SerializeField] bool deselectAllOnClose = false;

	/**
	 * Specify the button to select when the screen opens
	 */
	public Button SelectOnOpen { get {
			return selectOnOpen;
		}}
	[SerializeField] Button selectOnOpen = null;


	/// <summary>
	/// An Animator takes over; without one, the scale tweens between zero and one.
	/// </summary>
	private Animator animator;
	private readonly int animId = Animator.StringToHash("visible");
	private readonly int animIdInstant = Animator.StringToHash("instant");

	/**
	 * Called after initializing the object.
	 * Opens the screen if openOnAwake = true;
	 */
	void Awake () {
		
		if (openOnAwake) {
			show(false);
		}
	}

	/// <summary>
	/// Screens are shown and hidden by scale, so buttons are disabled while hidden to stop clicks.
	/// </summary>
	protected virtual void beforeShow() {
		Button[] buttons = GetComponentsInChildren<Button>();
		foreach (Button b in buttons) {
			b.interactable = true;
		}
	}

	protected virtual void afterHide() {
		Button[] buttons = GetComponentsInChildren<Button>();
		foreach (Button b in buttons) {
			b.interactable = false;
		}
	}

	/**
	 * Opens the screen. To Close it, use "hide" instead. If delay > 0, it will wait as many
	 * seconds until it starts opening.
	 */
	public void show(bool instant=false, float delay=0) {
		beforeShow();

		// Stops a running open or close tween so the two do not fight over the scale.
		Go.killAllTweensWithTarget(transform);

		Debug.Log ("show");

		animator = GetComponent<Animator>();
		if (animator != null) {
			animator.SetBool(animIdInstant, instant);
			animator.SetBool(animId, true);
		}
		else if (instant) {
			transform.localScale = Vector3.one;
		}
		else {
			// Independent of time scale, so it still animates while the game is paused at
			// timeScale 0.
			Go.to(transform, 1f, new GoTweenConfig()
					.setDelay(delay)
					.scale(Vector3.one)
					.setEaseType(GoEaseType.BackOut)
					.setUpdateType(GoUpdateType.TimeScaleIndependentUpdate)
			);
		}

		if (selectOnOpen != null) {
			selectOnOpen.Select();
		}
	}

	/**
	 * Hides the screen. To open it again, use show()
	 */
	public void hide(bool instant=false, float delay=0) {
		// As in show: a running open tween would otherwise outlast the close.
		Go.killAllTweensWithTarget(transform);

		animator = GetComponent<Animator>();
		if (animator != null) {
			animator.SetBool(animIdInstant, instant);
			animator.SetBool(animId, false);
		}
		else if (instant) {
			transform.localScale = Vector3.zero;
		}
		else {
			Go.to(transform, 0.5f, new GoTweenConfig()
					.setDelay(delay)
					.scale(Vector3.zero)
					.setEaseType(GoEaseType.BackOut)
					.setUpdateType(GoUpdateType.TimeScaleIndependentUpdate)
			);
		}

		if (deselectAllOnClose) {
			EventSystem.current.SetSelectedGameObject(null);
		}

		// Gives selection back to the button cached before this screen opened.
		SelectedButtonCache buttonCache = FindObjectOfType<SelectedButtonCache>();
		if (buttonCache != null) {
			buttonCache.Restore();
		}

		// Runs right after starting the tween, so buttons turn off while the screen is still
		// shrinking.
		afterHide();
	}


	/**
	 * Returns true iff the screen is currently visible
	 */
	public bool visible() {
		// Exact match only: mid-tween or animator-driven scales count as neither visible nor
		// invisible.
		return transform.localScale.Equals(Vector3.one);
	}

	/**
	 * Return true iff the screen is currently hidden
	 */
	public bool invisible() {
		return transform.localScale.Equals(Vector3.zero);
	}
}
