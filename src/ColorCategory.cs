[System.Serializable]
public enum ColorCategory
{
    /// <summary>
    /// None is the zero value, so unset fields read as None.
    /// </summary>
    None,
    Color_Primary,
    Color_Secondary,
    Player_Primary,
    Player_Secondary,
    Interface_Primary,
    Interface_Secondary,
    Themed_Interface_Background,
    Themed_Interface_Text,
    /// <summary>
    /// The world colour: the appliers take Color1, or Color2 when takeWorldColor is off.
    /// </summary>
    MAIN,
}
