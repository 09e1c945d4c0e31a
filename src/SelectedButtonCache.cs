using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Merkt sich einen Button und selektiert ihn wenn gewünscht.
/// </summary>
public class SelectedButtonCache : MonoBehaviour {
    
    /// <summary>
    /// Speicher den Button hier.
    /// </summary>
    public Button CachedButton;

    /// <summary>
    /// Gib am besten die Selektion an dieses Script ab.
    /// </summary>
    /// <param name="button">Der Button, der gecacht werden soll.</param>
    public void CacheButton(Button button) {
        CachedButton = button;
    }

    /// <summary>
    /// Selektiert den gecachten Button.
    /// </summary>
    public void Restore() {
        if (CachedButton != null) {
            CachedButton.Select();
            // The cache is cleared after restoring, so each cached button is selected at most
            // once.
            CachedButton = null;
        }
    }
}
