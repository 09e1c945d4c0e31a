using UnityEngine;

/// <summary>
/// Zeigt den Bildschirm an, der bei Spielen angezeigt wird.
/// </summary>
public class InGameGUI : AbstractGUIScreen {
}
