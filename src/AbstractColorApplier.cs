/*
 * Base for components that recolor an object from a ColorSchema. OnEnable applies the switcher's
 * last scheme at once, then follows each scheme switch until OnDisable unsubscribes, so subclasses
 * only implement doApplyColor.
 */
using UnityEngine;

public abstract class AbstractColorApplier : MonoBehaviour
{

    [SerializeField] protected ColorCategory colorToTake;

    public static ColorSchema currentSchema;

    private ColorSchemeSwitcher colorSchemeSwitcher;

    public bool takeWorldColor = true;

    private void OnEnable()
    {
        colorSchemeSwitcher = GameObjectSingleton<ColorSchemeSwitcher>.Instance;
        ChangeColorSchema(colorSchemeSwitcher.LastScheme);
        colorSchemeSwitcher.OnSwitchColorScheme += ChangeColorSchema;
    }

    private void OnDisable()
    {
        if (colorSchemeSwitcher != null)
            colorSchemeSwitcher.OnSwitchColorScheme -= ChangeColorSchema;
    }

    public void ChangeColorSchema(ColorSchema schema)
    {
        // A null scheme is ignored, which leaves the current colors and the shared static
        // currentSchema unchanged.
        if (schema != null)
        {
            currentSchema = schema;
            doApplyColor(currentSchema);
        }
    }

    protected abstract void doApplyColor(ColorSchema newSchema);
}
