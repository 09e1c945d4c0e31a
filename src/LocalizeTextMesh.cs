/*
 * Fills the sibling TextMesh once at Start with the localized string for localizationKey. If there
 * is no TextMesh, it logs a warning and removes itself instead.
 */
using UnityEngine;

public class LocalizeTextMesh : MonoBehaviour {
    
    public string localizationKey = "key";

	public bool toUpperCase;
	public bool toLowerCase;

    private TextMesh textMesh;

    // Use this for initialization
    void Start () {
        textMesh = GetComponent<TextMesh>();
        if(textMesh == null)
        {
            Debug.LogWarning("LocalizeTextMesh awaits TextMesh, but no TextMesh found");
            Destroy(this);
        }
        else
        {
            setLocalization();
        }
    }

    void setLocalization()
    {
        string text =  Loca.Get(localizationKey);
		// Upper case wins when both flags are set; lower case applies only when upper case is off.
		if (toUpperCase) {
			text = text.ToUpper ();
		} else if (toLowerCase) {
			text = text.ToLower();
		}
		textMesh.text = text;
    }

}
