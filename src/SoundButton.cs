/*
 * Switches all game audio on or off from a UI button and keeps the choice in CryptedSaveFile under
 * the key soundEnabled. Start reads the stored value, or stays on when the key is absent, and
 * applies it. ToggleSound flips the value, applies it and saves at once.
 */
using UnityEngine;
using UnityEngine.UI;
using static SYMETRO.SaveX.SaveFactory;

public class SoundButton : MonoBehaviour
{
    private Text textField;
    [SerializeField]
    private GameObject onImage;
    [SerializeField]
    private GameObject offImage;
    private bool soundEnabled = true;

    private void Start()
    {
        if (CryptedSaveFile.HasKey("soundEnabled"))
        {
            // The value is stored as 1 for on; 0 or any other number reads as off.
            soundEnabled = CryptedSaveFile.GetInt("soundEnabled", 0) == 1;
        }
        textField = GetComponentInChildren<Text>();
        SetText();
    }

    public void ToggleSound()
    {
        soundEnabled = !soundEnabled;
        SetText();
        CryptedSaveFile.SetInt("soundEnabled", soundEnabled ? 1 : 0);
        CryptedSaveFile.Save();
    }

    private void SetText()
    {
        // AudioListener.pause is global, so this silences every sound in the game, not just this
        // object.
        AudioListener.pause = !soundEnabled;
        // Only one of the two images is active at a time, and it matches the current state.
        onImage.SetActive(soundEnabled);
        offImage.SetActive(!soundEnabled);
    }
}
