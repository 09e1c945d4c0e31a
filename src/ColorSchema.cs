/*
 * Editor-created asset holding a palette of eight serialized colors, exposed read-only through
 * properties and through GetColorCategory. GetColorCategory maps each ColorCategory value to one
 * of those colors. Components such as ScoreBubble read their colors from an assigned schema
 * instead of storing their own.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Never Stop/Color Schema")]
public class ColorSchema : ScriptableObject
{
    [SerializeField] private Color backgroundColor1;

    [SerializeField] private Color backgroundColor2;

    [SerializeField] private Color color1;

    [SerializeField] private Color color2;
    [SerializeField] private Color themedInterfaceBackground;

    [SerializeField] private Color themedInterfaceText;

    [SerializeField] private Color playerColor1;

    [SerializeField] private Color playerColor2;
    public Color Color1 => color1;
    public Color Color2 => color2;
    public Color BackgroundColor1 => backgroundColor1;
    public Color BackgroundColor2 => backgroundColor2;

    public Color PlayerColor1 => playerColor1;

    public Color PlayerColor2 => playerColor2;

    public Color ThemedInterfaceBackground => themedInterfaceBackground;

    public Color ThemedInterfaceText => themedInterfaceText;

    /// <summary>
    /// Resolves a category to the matching palette entry. The switch is the single place where
    /// categories are tied to fields.
    /// </summary>
    public Color GetColorCategory(ColorCategory category)
    {
        switch (category)
        {
            case ColorCategory.Color_Primary:
                return Color1;
            case ColorCategory.Color_Secondary:
                return Color2;

            case ColorCategory.Player_Primary:
                return PlayerColor1;
            case ColorCategory.Player_Secondary:
                return PlayerColor2;

            // The Interface categories resolve to the background pair, not to the themed interface
            // colors.
            case ColorCategory.Interface_Primary:
                return BackgroundColor1;
            case ColorCategory.Interface_Secondary:
                return BackgroundColor2;
            case ColorCategory.Themed_Interface_Background:
                return ThemedInterfaceBackground;
            case ColorCategory.Themed_Interface_Text:
                return ThemedInterfaceText;
        }

        // Any category value not matched above falls through to white rather than throwing.
        return Color.white;
    }
}
