/*
 * StartInput caches the currently selected button in a SelectedButtonCache, fills the InputField
 * and activates it. FinishTextInput passes the entered name to ActivePlayerManager and restores
 * the cached selection.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class NameInputField : MonoBehaviour {


    InputField inputField;
	// Use this for initialization
	void Awake () {
        inputField = GetComponent<InputField>();
	}
	
	public void StartInput(string input)
    {
        GameObject selected = EventSystem.current.currentSelectedGameObject;
        // Only a selected object carrying a Button is cached; otherwise the cache is left as it
        // was.
        if (selected)
        {
            Button button = selected.GetComponent<Button>();
            if(button!= null)
            {
                SelectedButtonCache cache = FindObjectOfType<SelectedButtonCache>();
                if(cache!=null)
                {
                    cache.CacheButton(button);
                }
            }
        }
        inputField.text = input;
        inputField.ActivateInputField();
    }
    public void FinishTextInput(string input)
    {
        GameObjectSingleton<ActivePlayerManager>.Instance.UpdatePlayerName(input);
        SelectedButtonCache cache = FindObjectOfType<SelectedButtonCache>();
        if(cache!= null)
        {
            cache.Restore();
        }
    }
}
