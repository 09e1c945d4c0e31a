using UnityEngine;
using UnityEngine.UI;

public class FinalRaceWinnerGUI : AbstractGUIScreen
{

	private RaceFinishGUI raceGUI;

	[SerializeField]
	private Button buttonToSelect;

	[SerializeField]
	private Text textDisplay;

	// Use this for initialization
	void Start ()
	{
		raceGUI = FindObjectOfType<RaceFinishGUI> ();
	}

	/// <summary>
	/// Raises the race finish screen again and gives gamepad navigation a focus. raceGUI is set in
	/// Start, so this needs Start to have run.
	/// </summary>
	public void HandleBackButton ()
	{
		hide (false);

		raceGUI.show (false);

		buttonToSelect.Select ();
	}

	/// <summary>
	/// CAll this before show to set the name of the curretn winner
	/// </summary>
	/// <param name="winnerName">Winner name.</param>
	public void SetWinner (string winnerName)
	{
		// The name fills the {0} slot and is shown uppercased.
		textDisplay.text = string.Format (Loca.Get ("x_has_won"), winnerName).ToUpper ();
	}
}
