namespace GooglePlayGames.BasicApi {
    /** Specifies where to show Google Play game services popups, if any. */
public enum Gravity
{
        /** Show popups on the top. */
        TOP = 48, // (Gravity.TOP | Gravity.CENTER_HORIZONTAL)
        /** Show popups on the bottom. This is the default location. */
        BOTTOM = 80, // (Gravity.BOTTOM | Gravity.CENTER_HORIZONTAL)
        /** Show popups on the left. */
        LEFT = 3, // (Gravity.LEFT | Gravity.CENTER_VERTICAL)
        /** Show popups on the right. */
        RIGHT = 5, // (Gravity.RIGHT | Gravity.CENTER_VERTICAL)
        /** Show popups in the middle of the screen. */
        CENTER_HORIZONTAL = 1 // Gravity.CENTER_HORIZONTAL
}
}
