/*
 * Writes a number into this object's Text and puts zeros in a separate filler Text so the two
 * together reach maxDigits characters; the filler is rebuilt only when the character count
 * changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class AbstractNumberDisplay : MonoBehaviour {
	
	[SerializeField] int maxDigits = 5;
	[SerializeField] Text mainText = null;
	[SerializeField] Text FillerText = null;


	private int oldDigitCount;
	
	private Text text;

	protected virtual void OnEnable () {
		text = GetComponent<Text>();
	}

	// Use this for initialization
	void Start () {

	}

	protected void UpdateNumber (float value) {
		UpdateNumber(string.Empty + value);

	}

	protected void UpdateNumber (string stringValue) {

		text.text = stringValue;
		// Length counts every character, so a decimal point or minus sign uses up a place. With
		// maxDigits 5, "42" gives the filler "000", and "12.5" gives "0".
		int newDigitCount = text.text.Length;

		if (newDigitCount != oldDigitCount) {
			string filler = string.Empty;

			for (int i = 0; i < maxDigits - newDigitCount; i++) {
				filler += "0";
			}

			FillerText.text = filler;
		}


		oldDigitCount = newDigitCount;
	}
}
